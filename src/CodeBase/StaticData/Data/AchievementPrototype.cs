/*
 * Editor asset wrapping one Achievement, exposing its prototype id as an AchievementTypeId and its
 * icon for display in the inspector.
 */
namespace CodeBase.StaticData.Data
{
	using Assets.CodeBase.StaticData.EntityIds;
	using CodeBase.Gameplay.Mechanics;
	using CodeBase.StaticData.EditorBeatifications;
	using Sirenix.OdinInspector;
	using UnityEngine;

	[CreateAssetMenu(menuName = "Greedventory/Achievement Prototype")]
	public class AchievementPrototype : SerializedScriptableObject, IDesign
	{
		public Achievement Type;

		[ShowInInspector]
		public AchievementTypeId TypeId
		{
			// Reads Unknown when no achievement is assigned; the setter needs Type to be set and
			// throws NullReferenceException otherwise.
			get => Type != null ? (AchievementTypeId) Type.PrototypeId : AchievementTypeId.Unknown;
			set => Type.PrototypeId = (int) value;
		}

		[SpriteBox(48,48)]
		[ShowInInspector]
		public Sprite Sprite => Type?.Icon;
	}
}
