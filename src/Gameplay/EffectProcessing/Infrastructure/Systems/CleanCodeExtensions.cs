/*
 * Extension helpers shared by the effect systems. They copy an area effect onto targets, read an
 * effect's unfinished affections split by producer and target, and drop affections whose effects
 * were already processed together. They also evaluate an effect's stored prerequisite check and
 * reset the initiator flags on applied effects. Entity lookups go through the shared Contexts
 * instance.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using BalanceData.StatsBase;
using CodeBase.Gameplay.Mechanics;
using Gameplay.EffectProcessing.Common;
using Gameplay.Mechanics.Affection;
using Assets.Entitas;
using Gameplay.Components;
using static Assets.Entitas.CreateEntity;

namespace Gameplay.EffectProcessing.Infrastructure.Systems
{
    public static class CleanCodeExtensions
    {
        /// <summary>
        /// Makes one copy of effect per target. The components listed in the array are left out,
        /// and the copy gets a new id, the target's affectable and a link to linkTo's aoe-affection
        /// id. It also keeps the source's Aoe as OriginEffectAoe. The id of each copy is appended
        /// to linkTo.AoeSiblings. The source effect is returned unchanged so a call chain can
        /// continue.
        /// </summary>
        public static EffectEntity DuplicateOn(this EffectEntity effect, IEnumerable<GameEntity> targetsInAoe,
            EffectEntity linkTo)
        {
            foreach (GameEntity target in targetsInAoe)
            {
                EffectEntity duplicated = CreateEntity.DuplicateExcept<EffectEntity>(
                        effect,
                        new[] { 50, 76, 34 }) // we rewrite id
                    .WithNewEffectId()
                    .AddTarget(target.Affectable) // but we don't rewrite belongings (initiator)
                    .ReplaceOriginEffectAoe(effect.Aoe)
                    .AddAoeAffectionLink(linkTo.AoeAffectionId);

                linkTo.AoeSiblings.Add(duplicated.EffectId);
            }

            return effect;
        }
        
        private static EffectContext EffectContext() => Contexts.sharedInstance.effect;
        private static AffectionContext AffectionContext() => Contexts.sharedInstance.affection;

        /// <summary>
        /// Resolves each sibling id through the EffectId index, in the order the ids are stored.
        /// </summary>
        public static List<EffectEntity> Siblings(this EffectEntity aoeAffection) =>
            aoeAffection.AoeSiblings
                .Select(siblingId => EffectContext().GetEntityWithEffectId(siblingId))
                .ToList();

        /// <summary>
        /// False when the effect has no prerequisite component; otherwise the stored check is
        /// called with the effect itself as its first argument.
        /// </summary>
        public static bool Satisfied
        (
            this EffectEntity effect,
            Affections triggeredAffections,
            EffectEntity initiator,
            Affections initiatorAffections
        ) =>
            effect.hasPrerequisitesSatisfied && effect.PrerequisitesSatisfied(
                effect,
                triggeredAffections,
                initiator,
                initiatorAffections);

        public static void ThenAddAll(this IEnumerable<ProcessedEffect> processResults, List<ProcessedEffect> allProcessed) =>
            allProcessed.AddRange(processResults);

        /// <summary>
        /// Clearing Initiator takes an applied effect out of the initiator groups and lets it join
        /// ProcessEffectsSystem's ready group, which requires no Initiator. Clearing
        /// AffectedAsInitiator keeps CleanupAffectedSingleInitiators from destroying it.
        /// </summary>
        public static void FinalizeAppliedEffectInitiator(this EffectEntity effect)
        {
            if (effect.isAppliedEffect)
            {
                effect.isInitiator = false;
                effect.isAffectedAsInitiator = false;
            }
        }
   
        /// <summary>
        /// Builds new lists on each call, so callers may filter them in place.
        /// </summary>
        public static Affections ActiveAffections(this EffectEntity effect) =>
            new(AffectionsOn(effect.Producer, effect).ToList(),
                AffectionsOn(effect.Target, effect).ToList());

        /// <summary>
        /// Looks up affections by effect link, then keeps only those that have an id, that are not
        /// finished, and whose target is the given affectable compared by reference.
        /// </summary>
        public static IEnumerable<AffectionEntity> AffectionsOn(IAffectable target, EffectEntity of) =>
            AffectionContext().GetEntitiesWithEffectLink(of.EffectId)
                .Where(a => a.hasAffectionId && a.Target == target && a.isProcessingFinished == false);

        /// <summary>
        /// Mutates both lists of the given Affections and returns that same instance. An affection
        /// is removed when its linked effect and with were recorded together in processed.
        /// </summary>
        public static Affections Without
        (
            this Affections affections,
            List<ProcessedEffect> processed,
            EffectEntity with
        )
        {
            affections.OnProducer.RemoveWhere(a => processed.Together(a.effectLink.Id, with.EffectId));
            affections.OnTarget.RemoveWhere(a => processed.Together(a.effectLink.Id, with.EffectId));

            return affections;
        }

        /// <summary>
        /// True when any recorded pair matches the two ids; an empty list gives false.
        /// </summary>
        public static bool Together(this List<ProcessedEffect> processed, int id, int withId) =>
            processed.Any(x => x.Together(id, withId));
    }
}
