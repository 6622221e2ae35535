/*
 * Makes Unity add a PolygonCollider2D, MeshFilter and MeshRenderer to the object; it carries no
 * behaviour itself.
 */
using UnityEngine;

namespace Assets.CodeBase.View.Components
{
	[RequireComponent(typeof(PolygonCollider2D))]
	[RequireComponent(typeof(MeshFilter))]
	[RequireComponent(typeof(MeshRenderer))]
	[ExecuteInEditMode]
	public class ColliderToPolygon : MonoBehaviour
	{
	}
}
