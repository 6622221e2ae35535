/*
 * Builds the Effect context from the lookup's component count, names and types, so entities get
 * one slot per component index. New entities are created as EffectEntity instances.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Common.Timers.Delays;
using CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero;
using Gameplay.Combat.Attacks;
using Gameplay.Combat.Parry;
using UnityEngine;
using Gameplay.Components;
using Gameplay.EffectProcessing.Affection;
using static Gameplay.EffectProcessing.Common.EffectComponents;
using Entitas.VisualDebugging.Unity;

public sealed class EffectContext : Entitas.Context<EffectEntity> {
    /// <summary>
    /// Creation indices start at 0. SafeAERC records which owners retain each entity, and the
    /// entity factory supplies fresh EffectEntity objects.
    /// </summary>
    public EffectContext() : base(
        EffectComponentsLookup.TotalComponents,
        0,
        new Entitas.ContextInfo(
            "Effect",
            EffectComponentsLookup.componentNames,
            EffectComponentsLookup.componentTypes
        ),
        entity => new Entitas.SafeAERC(entity),
        () => new EffectEntity()) {
    }
}
