// Stand-in for Unity's Transform and RectTransform (UnityEngine): a hierarchy with local
// position, rotation (kept as Euler angles) and scale, and the world values derived from it
// plainly: offsets scale with the parent, and rotations add up without turning offsets.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [System.NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [System.NonSerialized] private Transform _parent;
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent => _parent;
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Every caller keeps the local values (worldPositionStays false).</summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            _parent?.children.Remove(this);
            _parent = newParent;
            newParent?.children.Add(this);
            Engine.Refresh(gameObject);
        }

        /// <summary>The world rotation: the Euler angles of the hierarchy add up.</summary>
        public Vector3 eulerAngles
        {
            get => _parent == null ? localEulerAngles : _parent.eulerAngles + localEulerAngles;
            set => localEulerAngles = _parent == null ? value : value - _parent.eulerAngles;
        }

        public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }

        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        /// <summary>The world position: the parent's, plus the local position in the parent's scale.</summary>
        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition);
            set
            {
                Vector3 s = _parent == null ? Vector3.one : _parent.lossyScale, d = _parent == null ? value : value - _parent.position;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }
    }

    /// <summary>A UI transform.</summary>
    public class RectTransform : Transform { }
}
