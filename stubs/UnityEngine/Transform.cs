// Stand-in for UnityEngine.Transform (position, rotation, scale and the parent/child hierarchy).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = new Vector3(1, 1, 1);
        Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Geometry.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        // Product of the scales up the hierarchy (rotations ignored).
        internal Vector3 lossyScale
        {
            get { return m_Parent == null ? m_LocalScale : Geometry.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }

        // From this transform's local space to world space.
        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = m_LocalRotation * Geometry.Scale(m_LocalScale, point) + m_LocalPosition;
            return m_Parent == null ? p : m_Parent.TransformPoint(p);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            if (m_Parent != null) point = m_Parent.InverseTransformPoint(point);
            Vector3 p = Geometry.Inverse(m_LocalRotation) * (point - m_LocalPosition);
            return Geometry.Scale(p, Geometry.Reciprocal(m_LocalScale));
        }

        // Setting the parent keeps the world position, rotation and scale, as in the engine.
        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                if (value == m_Parent) return;
                for (Transform t = value; t != null; t = t.m_Parent)
                {
                    if (t == this) return;
                }
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                Runtime.Activate(gameObject, delegate { AttachTo(value); });
                position = p;
                rotation = r;
                m_LocalScale = m_Parent == null ? s : Geometry.Scale(s, Geometry.Reciprocal(m_Parent.lossyScale));
            }
        }

        // Moves this transform under newParent (null = scene root) keeping its local values.
        internal void AttachTo(Transform newParent)
        {
            if (m_Parent == null) Runtime.Roots.Remove(gameObject);
            else m_Parent.children.Remove(this);
            m_Parent = newParent;
            if (newParent == null) Runtime.Roots.Add(gameObject);
            else newParent.children.Add(this);
        }

        internal void Detach()
        {
            if (m_Parent == null) Runtime.Roots.Remove(gameObject);
            else m_Parent.children.Remove(this);
            m_Parent = null;
        }

        // Finds a descendant by a "a/b/c" path of child names. On a blank object the missing
        // children are made as blank objects.
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.gameObject.name == part && !child.rtDestroyed) { next = child; break; }
                }
                // Unity's Transform.Find never creates objects and returns null when a part of the
                // path is missing; only a non-blank object behaves that way here.
                if (next == null && current.gameObject.blank)
                {
                    GameObject made = new GameObject(part);
                    made.blank = true;
                    made.transform.AttachTo(current);
                    next = made.transform;
                }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        // Enumerates the direct children (a copy, so the loop may reparent or destroy them).
        public IEnumerator GetEnumerator()
        {
            // Unity's enumerator walks the live child list by index, so reparenting children
            // inside the loop can skip some of them there; this copy keeps every child that was
            // present when the loop began.
            return children.ToArray().GetEnumerator();
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 forward = worldPosition - position;
            if (forward.magnitude > 1e-6f) rotation = Geometry.LookRotation(forward, Vector3.up);
        }

        // Rotates by Euler angles (degrees) about the transform's own axes.
        public void Rotate(Vector3 eulerAngles)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulerAngles);
        }
    }

    // Vector and rotation helpers the engine stand-in needs (not part of the engine's API).
    internal static class Geometry
    {
        internal static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        internal static Vector3 Reciprocal(Vector3 v)
        {
            return new Vector3(v.x == 0 ? 0 : 1 / v.x, v.y == 0 ? 0 : 1 / v.y, v.z == 0 ? 0 : 1 / v.z);
        }

        internal static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n == 0) return Quaternion.identity;
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        // Rotation whose Z axis points along forward and whose Y axis is as close to up as possible.
        internal static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            Vector3 f = forward;
            f.Normalize();
            Vector3 r = Cross(up, f);
            if (r.magnitude < 1e-6f) r = Cross(new Vector3(1, 0, 0), f);
            r.Normalize();
            Vector3 u = Cross(f, r);
            float trace = r.x + u.y + f.z;
            if (trace > 0)
            {
                float s = Mathf.Sqrt(trace + 1) * 2;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
            }
            if (r.x > u.y && r.x > f.z)
            {
                float s = Mathf.Sqrt(1 + r.x - u.y - f.z) * 2;
                return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                float s = Mathf.Sqrt(1 + u.y - r.x - f.z) * 2;
                return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            float s2 = Mathf.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, s2 / 4, (r.y - u.x) / s2);
        }
    }
}
