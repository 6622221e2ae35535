/*
 * Declares an empty PropertyAttribute with no data of its own, usable to tag serialized fields.
 */
using UnityEngine;

public class SortingLayerAttribute : PropertyAttribute
{
}
