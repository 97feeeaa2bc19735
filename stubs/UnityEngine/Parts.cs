// Part of a plain stand-in for the Unity engine, written for this project (not Unity's code).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public class Animator : Behaviour
{
    public HashSet<string> triggers = new HashSet<string>();

    public void SetTrigger(string name) => triggers.Add(name);
    public void ResetTrigger(string name) => triggers.Remove(name);
    internal override void OnCloned() => triggers = new HashSet<string>(triggers);
}

public class AudioSource : Behaviour
{
    public bool isPlaying;
    public int playCount;

    /// <summary>
    /// isPlaying is never cleared when the sound would end, as it is in Unity, and playCount is a
    /// counter that Unity's AudioSource does not have.
    /// </summary>
    public void Play() { isPlaying = true; playCount++; }
}

public class ParticleSystem : Component
{
    public bool isPlaying, isPaused;
    public int particleCount;

    public void Play() { isPlaying = true; isPaused = false; }
    public void Stop() => isPlaying = isPaused = false;
    public void Pause() { isPaused = isPlaying; isPlaying = false; }
    public void Clear() => particleCount = 0;
    public void Emit(int count) => particleCount += count;
}

public class Renderer : Component
{
    Material _material;
    bool _own;

    // Like Unity, reading material gives this renderer its own copy of the shared one.
    public Material material
    {
        get
        {
            if (!_own) { _material = _material is null ? new Material() : new Material(_material); _own = true; }
            return _material;
        }
        set { _material = value; _own = true; }
    }

    internal override void OnCloned() => _own = false;
}

public class SpriteRenderer : Renderer
{
    public Sprite sprite;
    public Color color = Color.white;
}

public class Material : Object
{
    public Texture mainTexture;

    public Material() { }
    public Material(Material source) { name = source.name; mainTexture = source.mainTexture; }
}

public class Texture : Object
{
    public int width, height;
}

public class Texture2D : Texture
{
    public Texture2D(int width, int height) { this.width = width; this.height = height; }
}

public class Sprite : Object
{
    Rect rect;
    float pixelsPerUnit;

    public Texture2D texture { get; private set; }

    public Bounds bounds
    {
        get
        {
            var size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
            return new Bounds(Vector3.zero, size);
        }
    }

    /// <summary>
    /// pivot is ignored, so bounds is always centred on zero; in Unity a pivot away from the
    /// sprite's middle shifts the bounds centre.
    /// </summary>
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
        new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
}

public class Camera : Behaviour
{
    internal static Camera cached;
    public float orthographicSize = 5f;

    public static Camera main
    {
        get
        {
            if (Ok(cached)) return cached;
            cached = null;
            foreach (GameObject go in Host.objects)
                foreach (Component c in go.components)
                    if (c is Camera cam && Ok(cam)) return cached = cam;
            return null;
        }
    }

    static bool Ok(Camera c) => !(c is null) && !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera");
}

public class CanvasGroup : Behaviour
{
    public float alpha = 1f;
    public bool interactable = true;
}

public static class Screen
{
    /// <summary>
    /// Fixed size, whatever the window; Unity reports the real screen or window size.
    /// </summary>
    public static int width => 1080;
    public static int height => 1920;
}

public static class Debug
{
    public static void Log(object message) => Console.Out.WriteLine(message ?? "Null");
    public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
    public static void LogError(object message) => Log("Error: " + message);
    public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
    public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
}

public static class Application
{
    public static string persistentDataPath
    {
        get
        {
            string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
            if (string.IsNullOrEmpty(p))
                p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "StackJumpGame");
            Directory.CreateDirectory(p);
            return p;
        }
    }

    /// <summary>
    /// Prints the address instead of opening it as Unity does.
    /// </summary>
    public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL: " + url);
}
