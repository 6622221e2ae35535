/*
 * Asset storing an array of 2D vertices; MonsterPrototype keeps a reference to one.
 */
namespace CodeBase.StaticData.Data
{
	using Sirenix.OdinInspector;
	using UnityEngine;

	[CreateAssetMenu(menuName = "Greedventory/Hitbox", fileName = "hitbox")]
	public class HitBoxData : SerializedScriptableObject
	{
		public Vector2[] Vertices;
	}
}
