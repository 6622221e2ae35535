/*
 * Spawns effect entities at a marker transform when one of two parameterless methods is called,
 * for example from an event that needs no code reference. Each method walks its own list of effect
 * descriptions and hands each one to CreateEffectEntity.AsEffect with the current producer and the
 * marker's world position. SetProducer stores the producer that later calls attribute the effects
 * to. In the editor, the first list's area sizes are drawn as wire spheres around the marker.
 */
namespace CodeBase.Gameplay
{
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using Assets.CodeBase.Common.Extensions;
	using Assets.CodeBase.Gameplay.Mechanics;
	using Assets.CodeBase.StaticData.Repositories.Extensions;
	using Assets.CodeBase.View.Controllers;
	using global::Gameplay.EffectProcessing;
	using global::Gameplay.EffectProcessing.Common;
	using global::Gameplay.EffectProcessing.NumericValues;
	using Common.Behaviours;
	using JetBrains.Annotations;
	using Sirenix.OdinInspector;
	using UnityEngine;

	public class ApplyEffectOnEvent : ControllerBase, ISetProducer
	{
		/// <summary>
		/// Effects spawned by ApplyEffects; only this list is drawn by OnDrawGizmos.
		/// </summary>
		[AssetsOnly] public List<EffectDescription> Effects;
		/// <summary>
		/// Effects spawned by ApplyEffects2.
		/// </summary>
		[AssetsOnly] public List<EffectDescription> Effects2;
		[Required] public Transform Position;
		/// <summary>
		/// Stays null until SetProducer is called; the apply methods then use
		/// EnvironmentProducer.Instance in its place.
		/// </summary>
		private IAffectable _producer;

		[UsedImplicitly]
		public void ApplyEffects()
		{
			// A disabled component or an object inactive in the hierarchy spawns nothing, even if
			// the call still reaches it.
			if (!enabled || !gameObject.activeInHierarchy)
				return;

			// Each effect is created at the marker's position at the moment of the call, not where
			// the marker was when the producer was set.
			foreach (EffectDescription effect in Effects)
				CreateEffectEntity.AsEffect(effect, _producer ?? EnvironmentProducer.Instance, Position.position);
		}

		[UsedImplicitly]
		public void ApplyEffects2()
		{
			if (!enabled || !gameObject.activeInHierarchy)
				return;

			foreach (EffectDescription effect in Effects2)
				CreateEffectEntity.AsEffect(effect, _producer ?? EnvironmentProducer.Instance, Position.position);
		}

		public void SetProducer(IAffectable producer) => _producer = producer;

		[SuppressMessage("ReSharper", "Unity.NoNullPropagation")]
		private void OnDrawGizmos()
		{
			// Skips drawing when there are no effects or no marker transform is assigned.
			if (Effects.IsNullOrEmpty() || !Position)
				return;

			foreach (EffectDescription effectDescription in Effects)
			{
				// Entries with no effect or a non-positive area are not drawn.
				if (effectDescription.Effect == null || effectDescription.Effect.Aoe <= 0)
					continue;
				
				// The sphere radius is the effect's Aoe divided by 100.
				Gizmos.DrawWireSphere(Position.position, effectDescription.Effect.Aoe / 100);
			}
		}
	}
}
