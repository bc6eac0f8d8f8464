// Stand-in for the Unity engine: Transform (hierarchy, positions, rotations, scale).
// Positions ignore rotation and scale: world position = parent's world position + localPosition.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPositionField;
        internal Quaternion localRotationField = Quaternion.identity;
        Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return parentField; }
            set
            {
                if (value == parentField)
                    return;
                for (Transform p = value; p != null; p = p.parentField)
                {
                    if (p == this)
                    {
                        Debug.LogError("Cannot make '" + name + "' a child of itself or of one of its children.");
                        return;
                    }
                }
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                EngineLoop.ChangeHierarchy(gameObject, () => AttachTo(value));
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        // Re-links the hierarchy only (local values unchanged, no messages).
        internal void AttachTo(Transform newParent)
        {
            if (parentField != null)
                parentField.children.Remove(this);
            parentField = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                gameObject.isAsset = false; // only a root carries the asset mark
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            // In this stub, an index outside 0..childCount-1 throws the List's
            // ArgumentOutOfRangeException. Unity instead throws a UnityException saying the
            // transform child is out of bounds.
            return children[index];
        }

        // Finds a child by name, or a descendant by path "a/b/c".
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                    return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public IEnumerator GetEnumerator()
        {
            // like Unity: walks the children by index
            for (int i = 0; i < children.Count; i++)
                yield return children[i];
        }

        // ---- position, rotation, scale ----

        public Vector3 localPosition
        {
            get { return localPositionField; }
            set { localPositionField = value; }
        }

        public Vector3 position
        {
            get { return parentField == null ? localPositionField : parentField.position + localPositionField; }
            set { localPositionField = parentField == null ? value : value - parentField.position; }
        }

        public Quaternion localRotation
        {
            get { return localRotationField; }
            set { localRotationField = value; }
        }

        public Quaternion rotation
        {
            get { return parentField == null ? localRotationField : parentField.rotation * localRotationField; }
            set { localRotationField = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        // Moves along the object's own axes (Space.Self), by the given distance.
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }
    }
}
