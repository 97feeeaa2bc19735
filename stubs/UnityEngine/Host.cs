// Part of a plain stand-in for the Unity engine, written for this project (not Unity's code).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public static class Host
{
    /// <summary>
    /// Only these messages are ever sent. Unlike Unity, OnDisable, OnDestroy, OnCollisionExit and
    /// OnTriggerExit are never called, not even when a behaviour is disabled or destroyed.
    /// </summary>
    internal enum M { Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnCollisionEnter, OnCollisionStay, OnTriggerEnter, OnTriggerStay }

    static readonly string[] names = Enum.GetNames(typeof(M));
    static readonly Dictionary<Type, MethodInfo[]> methods = new Dictionary<Type, MethodInfo[]>();

    internal static readonly HashSet<Object> all = new HashSet<Object>();
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static readonly List<(Object obj, float due)> pendingDestroy = new List<(Object, float)>();
    internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
    internal static readonly HashSet<int> pendingButtons = new HashSet<int>(), buttons = new HashSet<int>();
    static int frame;
    static float fixedAccumulator;

    public static void Tap() => pendingButtons.Add(0);

    public static void PressKey(KeyCode key) => pendingKeys.Add(key);

    // A click reaches an active, interactable button under no blocking CanvasGroup.
    public static bool Clickable(UnityEngine.UI.Button button)
    {
        if (!button || !button.gameObject.activeInHierarchy || !button.interactable) return false;
        for (Transform t = button.transform; !(t is null); t = t.parentT)
            foreach (CanvasGroup g in t.go.GetComponents<CanvasGroup>())
                if (g.enabled && !g.interactable) return false;
        return true;
    }

    public static bool Click(UnityEngine.UI.Button button)
    {
        if (!Clickable(button)) return false;
        try { button.onClick.Invoke(); }
        catch (Exception e) { Debug.LogError(e); }
        return true;
    }

    public static void Step(float deltaTime)
    {
        frame++;
        Time.unscaledDeltaTime = deltaTime;
        float scaled = Time.deltaTime = deltaTime * Time.timeScale;
        Time.time += scaled;

        foreach (MonoBehaviour b in behaviours.ToArray())
            if (b.live && !b.started && !b.destroyed)
            {
                b.started = true;
                Call(b, M.Start);
            }

        fixedAccumulator += scaled;
        while (fixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
        {
            fixedAccumulator -= Time.fixedDeltaTime;
            Time.deltaTime = Time.fixedDeltaTime;
            Pass(M.FixedUpdate);
            Physics.Simulate(Time.fixedDeltaTime);
        }
        Time.deltaTime = scaled;

        Swap(pendingKeys, keys);
        Swap(pendingButtons, buttons);
        Pass(M.Update);
        Resume(false);
        Pass(M.LateUpdate);
        Resume(true);
        keys.Clear();
        buttons.Clear();

        foreach (var p in pendingDestroy.ToArray())
            if (p.due <= Time.time + 1e-6f)
            {
                pendingDestroy.Remove(p);
                DestroyNow(p.obj);
            }
    }

    public static void Reset()
    {
        foreach (Object o in all) o.destroyed = true;
        all.Clear();
        objects.Clear();
        behaviours.Clear();
        coroutines.Clear();
        pendingDestroy.Clear();
        pendingKeys.Clear(); keys.Clear(); pendingButtons.Clear(); buttons.Clear();
        Physics.contacts.Clear();
        Camera.cached = null;
        frame = 0;
        fixedAccumulator = 0;
        Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0;
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
    }

    static void Swap<T>(HashSet<T> from, HashSet<T> to)
    {
        to.Clear();
        to.UnionWith(from);
        from.Clear();
    }

    static void Pass(M m)
    {
        foreach (MonoBehaviour b in behaviours.ToArray())
            if (b.live && b.started && !b.destroyed) Call(b, m);
    }

    // yield return null resumes after Update of a later frame; WaitForEndOfFrame at the end of this one.
    static void Resume(bool endOfFrame)
    {
        foreach (Coroutine c in coroutines.ToArray())
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
            else if (c.endOfFrame == endOfFrame && (endOfFrame || c.frame < frame) && !Advance(c)) coroutines.Remove(c);
    }

    internal static bool Advance(Coroutine c)
    {
        try
        {
            if (!c.routine.MoveNext()) return false;
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            return false;
        }
        // Any other yielded value, including a Coroutine, waits one frame here. Unity would wait
        // for a yielded Coroutine to finish.
        c.endOfFrame = c.routine.Current is WaitForEndOfFrame;
        c.frame = frame;
        return true;
    }

    static MethodInfo Find(Type type, M m)
    {
        if (!methods.TryGetValue(type, out MethodInfo[] found))
        {
            found = new MethodInfo[names.Length];
            for (int i = 0; i < names.Length; i++)
                for (Type t = type; t != typeof(MonoBehaviour) && found[i] == null; t = t.BaseType)
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == names[i] && !mi.IsGenericMethodDefinition && mi.GetParameters().Length <= 1) { found[i] = mi; break; }
            methods[type] = found;
        }
        return found[(int)m];
    }

    internal static void Call(MonoBehaviour b, M m, object arg = null)
    {
        MethodInfo mi = Find(b.GetType(), m);
        if (mi == null) return;
        try
        {
            mi.Invoke(b, mi.GetParameters().Length == 0 ? null : new[] { arg });
        }
        catch (Exception e)
        {
            Debug.LogError(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);
        }
    }

    internal static void Refresh(GameObject go)
    {
        if (go.destroyed) return;
        foreach (Component c in go.components.ToArray())
            if (c is MonoBehaviour b) RefreshOne(b);
        foreach (Transform t in go.transform.children.ToArray()) Refresh(t.go);
    }

    // Awake when the object is first active in hierarchy; OnEnable when it becomes active-and-enabled.
    internal static void RefreshOne(MonoBehaviour b)
    {
        if (b.destroyed) return;
        if (!b.awoken && b.go.activeInHierarchy)
        {
            b.awoken = true;
            Call(b, M.Awake);
        }
        bool run = b.awoken && b.enabled && b.go.activeInHierarchy && !b.destroyed;
        if (run != b.live)
        {
            b.live = run;
            if (run) Call(b, M.OnEnable);
        }
    }

    internal static void SendMessage(GameObject go, M m, object arg)
    {
        foreach (Component c in go.components.ToArray())
            if (c is MonoBehaviour b && b.live && !b.destroyed) Call(b, m, arg);
    }

    static void DestroyNow(Object o)
    {
        if (o.destroyed || o is Transform) return;
        if (o is GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Kill(c);
            foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.go);
            go.transform.parentT?.children.Remove(go.transform);
            objects.Remove(go);
        }
        else if (o is Component c)
        {
            Kill(c);
            c.go.components.Remove(c);
        }
        all.Remove(o);
        o.destroyed = true;
    }

    static void Kill(Component c)
    {
        if (c is MonoBehaviour b)
        {
            b.live = false;
            behaviours.Remove(b);
        }
        c.destroyed = true;
        all.Remove(c);
    }
}

public static class Time
{
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
    public static float unscaledDeltaTime { get; internal set; }
    public static float fixedDeltaTime { get; set; } = 0.02f;
    public static float timeScale { get; set; } = 1f;
}

public static class Input
{
    public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
    public static bool GetMouseButtonDown(int button) => Host.buttons.Contains(button);
}
