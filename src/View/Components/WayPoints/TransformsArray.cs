/*
 * Treats this object's children as an ordered list of points. The indexer and Count read the
 * children in sibling order, and Add creates a named empty child at a local position.
 * TotalDistance sums the world-space distances between consecutive children.
 */
using UnityEngine;

namespace View.Components.WayPoints
{
    public class TransformsArray : MonoBehaviour
    {
        public const string PointName = "Point";
        public int Count => transform.childCount;
        public Transform this[int index] => transform.GetChild(index);

        public void Add(Vector3 localPosition, int index = -1)
        {
            var point = new GameObject(PointName + (index == -1 ? transform.childCount : index))
            {
                transform = { parent = transform, localPosition = localPosition }
            };
            // Without an index the new child stays last. With one, it is moved to that sibling
            // slot.
            if (index == -1) return;
            point.transform.SetSiblingIndex(index);
        }

        public void Remove(int index)
        {
            // Destroy is deferred to the end of the frame, so Count still includes the child until
            // then.
            Destroy(transform.GetChild(index).gameObject);
        }

        public float TotalDistance()
        {
            float total = 0;
            for (int i = 0; i < Count - 1; i++)
            {
                total += (this[i].position - this[i + 1].position).magnitude;
            }

            return total;
        }
    }
}
