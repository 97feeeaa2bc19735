// Part of a plain stand-in for the Unity engine, written for this project (not Unity's code).
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine;

public static class JsonUtility
{
    static readonly JsonSerializerOptions plain = Options(false), pretty = Options(true);

    static JsonSerializerOptions Options(bool indented)
    {
        var resolver = new DefaultJsonTypeInfoResolver();
        resolver.Modifiers.Add(info =>
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
                if (info.Properties[i].AttributeProvider is PropertyInfo) info.Properties.RemoveAt(i);
        });
        // Only public fields take part; Unity also serializes private fields marked
        // SerializeField, which this stub skips.
        return new JsonSerializerOptions { IncludeFields = true, WriteIndented = indented, TypeInfoResolver = resolver };
    }

    public static string ToJson(object obj, bool prettyPrint = false)
    {
        return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : plain);
    }

    public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, plain); }
}
