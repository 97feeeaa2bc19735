// Part of a plain stand-in for the Unity engine, written for this project (not Unity's code).
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    internal Transform parentT;
    internal readonly List<Transform> children = new List<Transform>();

    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    public Transform parent { get => parentT; set => SetParent(value, true); }

    public Vector3 position
    {
        get => parentT is null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition);
        set => localPosition = parentT is null ? value : Div(Quaternion.Inverse(parentT.rotation) * (value - parentT.position), parentT.lossyScale);
    }

    public Quaternion rotation
    {
        get => parentT is null ? localRotation : parentT.rotation * localRotation;
        set => localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
    }

    public Vector3 lossyScale => parentT is null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
    public Vector3 up => rotation * Vector3.up;
    public Vector3 forward => rotation * Vector3.forward;

    static float Div(float a, float b) => b == 0 ? 0 : a / b;
    static Vector3 Div(Vector3 v, Vector3 s) => new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));

    public void SetParent(Transform p, bool worldPositionStays = true)
    {
        if (ReferenceEquals(p, parentT)) return;
        bool was = go.activeInHierarchy;
        Vector3 wp = position, ws = lossyScale;
        Quaternion wr = rotation;
        parentT?.children.Remove(this);
        parentT = p;
        p?.children.Add(this);
        if (worldPositionStays)
        {
            position = wp;
            rotation = wr;
            localScale = p is null ? ws : Div(ws, p.lossyScale);
        }
        if (was != go.activeInHierarchy) Host.Refresh(go);
    }

    /// <summary>
    /// Looks only among direct children for an exact name; Unity's Find also accepts a
    /// slash-separated path to a deeper child.
    /// </summary>
    public Transform Find(string childName) => children.Find(c => c.name == childName);
}
