/*
 * Turns an Entitas entity into a SavedEntity and rebuilds effect and affection entities from one.
 * Only components that implement ISavedComponent are kept. Producer, Target and Affectable are
 * reduced to the Guid of the affectable they hold, and every other kept component is wrapped in a
 * FullySavedComponent. On hydration, each record's ComponentType is mapped to the target context's
 * component index, and each Guid is resolved against game entities by affectable id. An id with no
 * matching entity becomes NullAffectable.Instance, so game entities must exist before hydration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.EffectProcessing;
using Data.SavedEntities;
using Entitas;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using static Gameplay.EffectProcessing.Common.EffectComponents;
using Infrastructure.EntitySerialization.ComponentSerialization;

namespace Infrastructure.EntitySerialization
{
	public static class CleanCodeExtensions
	{
		/// <summary>
		/// The shared game context is read on every call, so lookups use whatever
		/// Contexts.sharedInstance.game holds at hydration time.
		/// </summary>
		private static GameContext GameContext() => Contexts.sharedInstance.game;

		public static SavedEntity AsSavedEntity(this IEntity entity)
		{
			var components = entity.GetComponents();
			return new SavedEntity()
			{
				Components = SavedComponents(components).ToList(),
			};
		}

		private static IEnumerable<SavedComponent> SavedComponents(IComponent[] components)
		{
			foreach (var component in components)
			{
				// This filter also governs the Producer, Target and Affectable cases, which are
				// reached only if those types implement ISavedComponent.
				if (!(component is ISavedComponent))
					continue;

				switch (component)
				{
					case Producer producer:
						yield return new SavedProducerComponent(producer);
						continue;
					case Target target:
						yield return new SavedTargetComponent(target);
						continue;
					case Affectable affectable:
						yield return new SavedAffectableComponent(affectable);
						continue;
					default:
						yield return new FullySavedComponent((ISavedComponent)component);
						continue;
				}
			}
		}

		public static EffectEntity HydrateWith(this EffectEntity entity, SavedEntity entityData)
		{
			foreach (var componentData in entityData.Components)
			{
				// Array.IndexOf gives -1 for a type absent from the effect lookup, so records for
				// components this context lacks are skipped.
				var componentIndex = EffectLookupIndexOf(componentData.ComponentType);
				if (componentIndex < 0)
					continue;

				switch (componentData)
				{
					case SavedProducerComponent producer:
						// The environment producer is matched by id before the game lookup, since
						// it is restored as EnvironmentProducer.Instance rather than found among
						// game entities.
						if (producer.Id == EnvironmentProducer.Instance.Id)
							entity.ReplaceProducer(EnvironmentProducer.Instance);
						else
							entity.ReplaceProducer(GameContext().GetEntityWithAffectableId(producer.Id)?.Affectable ?? NullAffectable.Instance);
						break;

					case SavedTargetComponent target:
						entity.ReplaceTarget(GameContext().GetEntityWithAffectableId(target.Id)?.Affectable ?? NullAffectable.Instance);
						break;
					
					case SavedAffectableComponent affectable:
						entity.ReplaceAffectable(GameContext().GetEntityWithAffectableId(affectable.Id)?.Affectable ?? NullAffectable.Instance);
						break;
					
					case FullySavedComponent fullySavedComponent:
						// The object stored in the record itself is attached, so hydrating the
						// same SavedEntity twice puts one instance on two entities.
						entity.ReplaceComponent(componentIndex, fullySavedComponent.Component);
						break;
				}
			}

			return entity;
		}

		/// <summary>
		/// Mirrors the effect overload but indexes through AffectionComponentsLookup and has no
		/// environment-producer case.
		/// </summary>
		public static AffectionEntity HydrateWith(this AffectionEntity entity, SavedEntity entityData)
		{
			foreach (var componentData in entityData.Components)
			{
				var componentIndex = AffectionLookupIndexOf(componentData.ComponentType);
				if (componentIndex < 0)
					continue;

				switch (componentData)
				{
					case SavedProducerComponent producer:
						entity.ReplaceProducer(GameContext().GetEntityWithAffectableId(producer.Id)?.Affectable ?? NullAffectable.Instance);
						break;
					
					case SavedTargetComponent target:
						entity.ReplaceTarget(GameContext().GetEntityWithAffectableId(target.Id)?.Affectable ?? NullAffectable.Instance);
						break;
					
					case SavedAffectableComponent affectable:
						entity.ReplaceProducer(GameContext().GetEntityWithAffectableId(affectable.Id)?.Affectable ?? NullAffectable.Instance);
						break;
					
					case FullySavedComponent fullySavedComponent:
						entity.ReplaceComponent(componentIndex, fullySavedComponent.Component);
						break;
				}
			}

			return entity;
		}

		/// <summary>
		/// Returns -1 when the type is not in the lookup, which callers treat as "skip this
		/// record".
		/// </summary>
		private static int EffectLookupIndexOf(Type componentType) =>
			Array.IndexOf(EffectComponentsLookup.componentTypes, componentType);

		private static int AffectionLookupIndexOf(Type componentType) =>
			Array.IndexOf(AffectionComponentsLookup.componentTypes, componentType);
	}
}
