// Part of a plain stand-in for the Unity engine, written for this project (not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum ForceMode { Force = 0, Impulse = 1 }

[Flags]
public enum RigidbodyConstraints
{
    FreezePositionY = 4, FreezePositionZ = 8,
    FreezeRotationX = 16, FreezeRotationY = 32,
    FreezeRotation = 112
}

public class Rigidbody : Component
{
    public Vector3 velocity, angularVelocity;
    public float mass = 1f;
    public bool isKinematic, useGravity = true;
    public RigidbodyConstraints constraints;

    public Vector3 position { get => transform.position; set => transform.position = value; }
    public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

    public void MovePosition(Vector3 p) => transform.position = p;
    public void MoveRotation(Quaternion q) => transform.rotation = q;
    public void WakeUp() { }

    public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) velocity += Change(force, mode); }
    public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic) angularVelocity += Change(torque, mode); }

    Vector3 Change(Vector3 f, ForceMode mode) =>
        mode == ForceMode.Impulse ? f / mass : f / mass * Time.fixedDeltaTime;

    // axis 0-2: position x/y/z, 3-5: rotation x/y/z
    internal bool Frozen(int axis) => ((int)constraints & (2 << axis)) != 0;
}

public class Collider : Component
{
    public bool enabled { get; set; } = true;
    public bool isTrigger;
    public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    /// <summary>
    /// A point-sized box at the object's position; in Unity a collider's bounds enclose its real
    /// shape.
    /// </summary>
    public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
}

public class BoxCollider : Collider
{
    public Vector3 center;
    public Vector3 size = Vector3.one;

    public override Bounds bounds
    {
        get
        {
            // Rotation is ignored and the box stays axis-aligned, whereas Unity's bounds grow to
            // enclose the rotated box.
            Vector3 s = transform.lossyScale, d = Vector3.Scale(size, s);
            return new Bounds(transform.position + Vector3.Scale(center, s), new Vector3(Math.Abs(d.x), Math.Abs(d.y), Math.Abs(d.z)));
        }
    }
}

public struct ContactPoint
{
    public Vector3 normal { get; internal set; }
    public Vector3 point { get; internal set; }
    public Collider thisCollider { get; internal set; }
    public Collider otherCollider { get; internal set; }
}

public class Collision
{
    public Collider collider { get; internal set; }
    public Rigidbody rigidbody { get; internal set; }
    public ContactPoint[] contacts { get; internal set; }
    public GameObject gameObject => collider.gameObject;
    public Transform transform => collider.transform;
}

public static class Physics
{
    public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    internal static readonly HashSet<long> contacts = new HashSet<long>();

    struct Hit
    {
        public Collider self, other;
        public Rigidbody body, otherBody;
        public Host.M message;
        public Vector3 normal, point;
    }

    internal static void Simulate(float dt)
    {
        var bodies = new List<Rigidbody>();
        var cols = new List<Collider>();
        foreach (GameObject go in Host.objects.ToArray())
            if (go.activeInHierarchy)
                foreach (Component c in go.components)
                    if (c is Rigidbody r) bodies.Add(r);
                    else if (c is Collider k && k.enabled) cols.Add(k);

        foreach (Rigidbody r in bodies)
        {
            if (r.isKinematic) continue;
            if (r.useGravity) r.velocity += gravity * dt;
            Vector3 v = r.velocity, w = r.angularVelocity;
            for (int i = 0; i < 3; i++)
            {
                if (r.Frozen(i)) v[i] = 0;
                if (r.Frozen(i + 3)) w[i] = 0;
            }
            r.velocity = v;
            r.angularVelocity = w;
            r.position += v * dt;
            if (w != Vector3.zero) r.rotation = Quaternion.Euler(w * (Mathf.Rad2Deg * dt)) * r.rotation;
        }

        var owner = cols.ConvertAll(c => c.attachedRigidbody);
        var now = new HashSet<long>();
        var hits = new List<Hit>();
        for (int i = 0; i < cols.Count; i++)
            for (int j = i + 1; j < cols.Count; j++)
            {
                Collider a = cols[i], b = cols[j];
                Rigidbody ra = owner[i], rb = owner[j];
                if (!(ra is null) && ReferenceEquals(ra, rb)) continue;
                bool trigger = a.isTrigger || b.isTrigger;
                bool dynA = !(ra is null) && !ra.isKinematic, dynB = !(rb is null) && !rb.isKinematic;
                if (trigger ? ra is null && rb is null : !dynA && !dynB) continue;
                Bounds A = a.bounds, B = b.bounds;
                Vector3 pen = Vector3.zero, point = Vector3.zero;
                bool overlap = true;
                for (int k = 0; k < 3; k++)
                {
                    float lo = Math.Max(A.min[k], B.min[k]), hi = Math.Min(A.max[k], B.max[k]);
                    pen[k] = hi - lo;
                    point[k] = (lo + hi) / 2;
                    overlap &= pen[k] > 1e-5f;
                }
                if (!overlap) continue;
                long key = Math.Min(a.id, b.id) * (1L << 32) + Math.Max(a.id, b.id);
                now.Add(key);
                bool enter = !contacts.Contains(key);
                Vector3 na = Vector3.zero, nb = Vector3.zero;
                Host.M m = trigger ? (enter ? Host.M.OnTriggerEnter : Host.M.OnTriggerStay) : (enter ? Host.M.OnCollisionEnter : Host.M.OnCollisionStay);
                if (!trigger)
                {
                    // Contact handling differs from Unity: there is no mass, bounce or friction;
                    // at most one body, the higher one when both are dynamic, is moved out along
                    // the axis of least overlap and loses its velocity into the contact.
                    int axis = pen.x <= pen.y && pen.x <= pen.z ? 0 : pen.y <= pen.z ? 1 : 2;
                    float side = A.center[axis] >= B.center[axis] ? 1f : -1f;
                    na[axis] = side;
                    nb[axis] = -side;
                    Rigidbody push = dynA && dynB ? (A.center.y >= B.center.y ? ra : rb) : dynA ? ra : rb;
                    Rigidbody other = ReferenceEquals(push, ra) ? (dynB ? rb : null) : (dynA ? ra : null);
                    if (push.Frozen(axis)) push = !(other is null) && !other.Frozen(axis) ? other : null;
                    if (!(push is null))
                    {
                        float d = ReferenceEquals(push, ra) ? side : -side;
                        Vector3 p = push.position, v = push.velocity;
                        p[axis] += d * pen[axis];
                        push.position = p;
                        if (v[axis] * d < 0) v[axis] = 0;
                        push.velocity = v;
                    }
                }
                hits.Add(new Hit { self = a, other = b, body = ra, otherBody = rb, message = m, normal = na, point = point });
                hits.Add(new Hit { self = b, other = a, body = rb, otherBody = ra, message = m, normal = nb, point = point });
            }
        // Pairs that stopped overlapping are dropped without any OnCollisionExit or OnTriggerExit
        // message, which Unity would send.
        contacts.Clear();
        contacts.UnionWith(now);

        foreach (Hit h in hits)
        {
            object arg = h.other;
            if (h.message == Host.M.OnCollisionEnter || h.message == Host.M.OnCollisionStay)
                arg = new Collision
                {
                    collider = h.other,
                    rigidbody = h.otherBody,
                    contacts = new[] { new ContactPoint { normal = h.normal, point = h.point, thisCollider = h.self, otherCollider = h.other } }
                };
            Host.SendMessage(h.self.gameObject, h.message, arg);
            if (!(h.body is null) && !ReferenceEquals(h.body.gameObject, h.self.gameObject))
                Host.SendMessage(h.body.gameObject, h.message, arg);
        }
    }
}
