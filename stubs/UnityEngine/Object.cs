// Part of a plain stand-in for the Unity engine, written for this project (not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    static int nextId;
    internal int id;
    internal bool destroyed;
    string _name = "";

    public Object() { Register(); }

    internal void Register() { id = ++nextId; destroyed = false; Host.all.Add(this); }

    public virtual string name { get => _name; set => _name = value; }
    public override string ToString() => name + " (" + GetType().FullName + ")";

    static bool Dead(Object o) => o is null || o.destroyed;
    public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !Dead(o);

    public static void Destroy(Object obj, float t = 0f)
    {
        if (!Dead(obj)) Host.pendingDestroy.Add((obj, Time.time + t));
    }

    public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

    public static T Instantiate<T>(T original, Transform parent) where T : Object
    {
        // Only a GameObject or a Component can be cloned here: for any other Object, such as a
        // Material, src is null and the next steps throw, while Unity clones it.
        GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
        var map = new Dictionary<Object, Object>();
        GameObject root = CloneTree(src, map);
        root.name = src.name + "(Clone)";
        foreach (Object o in map.Values)
            if (o is Component c && !(c is Transform)) Remap(c, map);
        if (!(parent is null)) root.transform.SetParent(parent, false);
        Host.Refresh(root);
        return (T)map[original];
    }

    static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
    {
        var go = new GameObject(src.name) { tag = src.tag, active = src.active };
        Transform s = src.transform, d = go.transform;
        d.localPosition = s.localPosition;
        d.localRotation = s.localRotation;
        d.localScale = s.localScale;
        map[src] = go;
        map[s] = d;
        foreach (Component c in src.components)
        {
            if (c is Transform) continue;
            var k = (Component)c.MemberwiseClone();
            k.Register();
            k.go = go;
            k.awoken = k.live = k.started = false;
            k.OnCloned();
            go.components.Add(k);
            if (k is MonoBehaviour mb) Host.behaviours.Add(mb);
            map[c] = k;
        }
        foreach (Transform child in s.children)
        {
            Transform t = CloneTree(child.gameObject, map).transform;
            t.parentT = d;
            d.children.Add(t);
        }
        return go;
    }

    // Fields of the component's own classes (not the engine base classes) that point into the copied hierarchy.
    static void Remap(Component c, Dictionary<Object, Object> map)
    {
        for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                object v = f.GetValue(c), n = RemapValue(v, map);
                if (!ReferenceEquals(v, n)) f.SetValue(c, n);
            }
    }

    static object RemapValue(object v, Dictionary<Object, Object> map)
    {
        if (v is Object o) return map.TryGetValue(o, out Object n) ? n : v;
        if (v is Array a)
        {
            var b = (Array)a.Clone();
            for (int i = 0; i < b.Length; i++) b.SetValue(RemapValue(b.GetValue(i), map), i);
            return b;
        }
        if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
        {
            var n = (IList)Activator.CreateInstance(v.GetType());
            foreach (object e in l) n.Add(RemapValue(e, map));
            return n;
        }
        return v;
    }
}
