// Stand-in for Unity's Transform and RectTransform: the hierarchy, local and world placement
// through the parents, sibling order.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public override Transform transform => this;
        public Transform root => parent == null ? this : parent.root;

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            // Only world position and rotation are kept; local scale is left as it was, whereas
            // Unity also adjusts it to keep the world scale where it can.
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            foreach (Transform t in Subtree().ToList()) Engine.Refresh(t.gameObject);
        }

        public Transform FindChild(string name)
        {
            // Only a direct child with this exact name matches, whereas Unity's FindChild, like
            // Find, also accepts a slash-separated path to a deeper child.
            return children.FirstOrDefault(c => c.name == name);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parent == null ? local : parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = parent == null ? p : parent.InverseTransformPoint(p);
            q = Quaternion.Inverse(localRotation) * (q - localPosition);
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 forward => rotation * Vector3.forward;

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }

        public void SetAsFirstSibling()
        {
            parent?.children.Remove(this);
            parent?.children.Insert(0, this);
        }

        public void SetAsLastSibling()
        {
            parent?.children.Remove(this);
            parent?.children.Add(this);
        }

        /// <summary>This transform and all below it, depth first.</summary>
        internal IEnumerable<Transform> Subtree()
        {
            return new[] { this }.Concat(children.ToList().SelectMany(c => c.Subtree()));
        }

        internal string Path()
        {
            return parent == null ? name : parent.Path() + "/" + name;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    }
}
