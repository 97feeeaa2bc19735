// Part of a plain stand-in for the Unity engine, written for this project (not Unity's code).
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();

public class UnityEvent
{
    internal List<UnityAction> listeners = new List<UnityAction>();

    public void AddListener(UnityAction call) { listeners.Add(call); }

    public void Invoke()
    {
        foreach (UnityAction a in listeners.ToArray()) a();
    }
}
