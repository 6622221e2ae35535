/*
 * Asset holding one Monster and a reference to its hit box data.
 */
namespace CodeBase.StaticData.Data
{
	using Assets.CodeBase.Gameplay.BehaviourModules;
	using Assets.CodeBase.Gameplay.Mechanics.Monsters;
	using Assets.CodeBase.StaticData.Repositories.Extensions;
	using Sirenix.OdinInspector;
	using UnityEngine;

	[CreateAssetMenu(menuName = "Greedventory/Monster Prototype")]
	public class MonsterPrototype : SerializedScriptableObject, IDesign
	{
		public Monster Monster;
		public HitBoxData HitBoxData;

		/// <summary>
		/// Each newly constructed asset starts with a Monster scaled by 2 that has the AutoAttack
		/// behaviour.
		/// </summary>
		public MonsterPrototype()
		{
			Monster = new Monster();
			Monster.Scale(2);
			Monster.AddSimpleBehaviour<AutoAttack>();
		}
	}
}
