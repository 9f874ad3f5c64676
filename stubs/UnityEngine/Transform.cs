// Stand-in for the engine's Transform: parent and children, local and world position and scale
// (rotation is only kept, never applied).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a parent link and child list and derives world scale and position by multiplying local
    /// values up the parent chain; assigning a parent to an object that is active in the hierarchy
    /// also calls Host.AwakeTree on it.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        /// <summary>Assigning keeps the local values.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                    if (gameObject.activeInHierarchy)
                    {
                        Host.AwakeTree(gameObject);
                    }
                }
            }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
            set
            {
                if (parentTransform == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 scale = parentTransform.lossyScale;
                Vector3 offset = value - parentTransform.position;
                localPosition = new Vector3(Unscale(offset.x, scale.x, localPosition.x), Unscale(offset.y, scale.y, localPosition.y), Unscale(offset.z, scale.z, localPosition.z));
            }
        }

        static float Unscale(float offset, float scale, float current)
        {
            return scale == 0 ? current : offset / scale;
        }

        /// <summary>Moves the world position.</summary>
        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }
}
