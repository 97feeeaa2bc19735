// Part of a plain stand-in for the Unity engine, written for this project (not Unity's code).
using System;
using System.Collections;

namespace UnityEngine;

public class Component : Object
{
    internal GameObject go;
    internal bool awoken, live, started;

    public GameObject gameObject => go;
    public Transform transform => go.transform;
    public override string name { get => go.name; set => go.name = value; }

    public bool CompareTag(string t) => go.tag == t;
    public T GetComponent<T>() => go.GetComponent<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

    internal virtual void OnCloned() { }
}

public class Behaviour : Component
{
    bool _enabled = true;

    public bool enabled
    {
        get => _enabled;
        set
        {
            if (_enabled == value) return;
            _enabled = value;
            if (this is MonoBehaviour mb && !(go is null)) Host.RefreshOne(mb);
        }
    }
}

public class MonoBehaviour : Behaviour
{
    /// <summary>
    /// Unity refuses, with an error, to start a coroutine on an inactive GameObject. This stub runs
    /// its first step anyway, and Resume drops the coroutine later if the object is still inactive.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var c = new Coroutine { owner = this, routine = routine };
        if (Host.Advance(c)) Host.coroutines.Add(c);
        return c;
    }

    public static void print(object message) => Debug.Log(message);
}

public class Coroutine
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal bool endOfFrame;
    internal int frame;
}

public class WaitForEndOfFrame { }

public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

public class HideInInspector : Attribute { }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute
{
    public RequireComponent(Type requiredComponent) { }
}
