/*
 * Editor asset wrapping one Spell, exposing its prototype id as a SkillTypeId and its effect icon
 * for display in the inspector.
 */
namespace CodeBase.StaticData.Data
{
	using Assets.CodeBase.Gameplay.Mechanics.Skills;
	using Assets.CodeBase.StaticData.EntityIds;
	using CodeBase.StaticData.EditorBeatifications;
	using Sirenix.OdinInspector;
	using UnityEngine;

	[CreateAssetMenu(menuName = "Greedventory/Skill Prototype")]
	public class SkillPrototype : SerializedScriptableObject, IDesign
	{
		public Spell Type;
		
		[ShowInInspector]
		public SkillTypeId TypeId
		{
			// Reads Unknown when no spell is assigned; the setter needs Type to be set.
			get => Type != null ? (SkillTypeId) Type.PrototypeId : SkillTypeId.Unknown;
			set => Type.PrototypeId = (int) value;
		}

		[SpriteBox(48,48)]
		[ShowInInspector]
		public Sprite Sprite => Type?.DisplayEffectIcon;
	}
}
