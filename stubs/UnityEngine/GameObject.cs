// Part of a plain stand-in for the Unity engine, written for this project (not Unity's code).
using System.Collections.Generic;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool active = true;
    readonly Transform _transform;

    public string tag = "Untagged";

    public GameObject(string name)
    {
        this.name = name;
        _transform = new Transform { go = this };
        components.Add(_transform);
        Host.objects.Add(this);
    }

    public Transform transform => _transform;
    public GameObject gameObject => this;
    public bool activeSelf => active;

    public bool activeInHierarchy
    {
        get
        {
            for (Transform t = _transform; !(t is null); t = t.parentT)
                if (!t.go.active) return false;
            return !destroyed;
        }
    }

    public void SetActive(bool value)
    {
        if (active == value) return;
        bool was = activeInHierarchy;
        active = value;
        if (was != activeInHierarchy) Host.Refresh(this);
    }

    public bool CompareTag(string t) => tag == t;

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T();
        c.go = this;
        components.Add(c);
        if (c is MonoBehaviour mb)
        {
            Host.behaviours.Add(mb);
            Host.RefreshOne(mb);
        }
        return c;
    }

    public T GetComponent<T>()
    {
        foreach (Component c in components)
            if (c is T t) return t;
        return default(T);
    }

    public T[] GetComponents<T>()
    {
        var list = new List<T>();
        foreach (Component c in components)
            if (c is T t) list.Add(t);
        return list.ToArray();
    }

    public T GetComponentInChildren<T>(bool includeInactive = false)
    {
        T[] all = GetComponentsInChildren<T>(includeInactive);
        return all.Length > 0 ? all[0] : default(T);
    }

    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        var list = new List<T>();
        Collect(this, includeInactive, list, true);
        return list.ToArray();
    }

    // The object itself is searched even when inactive; its children only when active (or asked for)
    static void Collect<T>(GameObject go, bool inactive, List<T> list, bool self = false)
    {
        if (!inactive && !self && !go.activeInHierarchy) return;
        foreach (Component c in go.components)
            if (c is T t) list.Add(t);
        foreach (Transform ch in go._transform.children) Collect(ch.go, inactive, list);
    }

    public T GetComponentInParent<T>()
    {
        for (Transform t = _transform; !(t is null); t = t.parentT)
        {
            T c = t.go.GetComponent<T>();
            if (c != null) return c;
        }
        return default(T);
    }

    /// <summary>
    /// Matches the whole name only, whereas Unity's Find also accepts a '/' path through the
    /// hierarchy. Like Unity, it skips objects that are not active in the hierarchy.
    /// </summary>
    public static GameObject Find(string name)
    {
        foreach (GameObject go in Host.objects)
            if (go.name == name && go.activeInHierarchy) return go;
        return null;
    }
}
