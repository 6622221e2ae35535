/*
 * Stores a path as offsets from this object's position. WorldCoordinate adds the current position
 * to an offset without applying rotation or scale. TotalDistance sums the lengths between
 * consecutive offsets.
 */
using System.Collections.Generic;
using UnityEngine;

namespace View.Components.WayPoints
{
    public class WayPoints : MonoBehaviour
    {
        [SerializeField] 
        public List<Vector3> LocalPoints = new List<Vector3>();

        public Vector3 WorldCoordinate(int index) => transform.position + LocalPoints[index];

        public float TotalDistance()
        {
            float total = 0;
            for (int i = 0; i < LocalPoints.Count - 1; i++)
            {
                total += (LocalPoints[i] - LocalPoints[i + 1]).magnitude;
            }

            return total;
        }
    }
}
