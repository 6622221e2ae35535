/*
 * Registers a cursor-trap chain made of a buildup status, a gainer that builds it and carries
 * CursorTrapEffect as its effect, and two CursorTrap imprints that spawn a chain-trap prefab at
 * the mouse cursor. The spawn effects act without a target of their own and take it from outside.
 * They fire only when the target is the player and the static Cursor is not already trapped. The
 * two spawn imprints differ only in Element and prefab path.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.UI;
using CodeBase.Gameplay.BehaviourModules.Objects.Traps.SnotTrap;
using Gameplay.EffectProcessing;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;

namespace CodeBase.StaticData.Repositories.Effects
{
    public class CursorTraps
    {
        public static void AddTo(EffectRepository repo)
        {
            // This is the empty status the gainer below fills; the gainer looks it up by the
            // TrapStatusBuildup id.
            repo.AddImprint(EffectTypeId.TrapStatusBuildup, StatusBuilder.EmptyBuildupStatus()
            .With(x => x.Category = EffectCategory.Negative)
            .With(x => x.Element = Element.Meta));

            // The gainer is configured with a buildup cap of 100, a period of .3, an increase of
            // 1, a tick of 2 and an initial override of -1. EffectValue 2 is set on top of what
            // StatusBuildupGainer returns.
            repo.AddImprint(EffectTypeId.TrapStatusBuildupGainer, StatusBuilder.StatusBuildupGainer(
                EffectTypeId.TrapStatusBuildup,
                EffectParams.FromIdAsList(EffectTypeId.CursorTrapEffect),
                buildupMax: 100,
                period: .3f,
                initialBuildupOverride: -1,
                buildupIncrease: 1,
                buildupTick: 2)
                .With(x => x.Category = EffectCategory.Negative)
                .With(x => x.Element = Element.Meta)
                .With(x => x.EffectValue = 2));

            repo.AddImprint(EffectTypeId.CursorTrapEffect, new EffectImprint(EffectKind.CursorTrap)
            {
                Category = EffectCategory.Positive,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Meta,

                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Both checks guard the spawn: a trapped cursor or a non-player target spawns
                    // nothing, but the effect is still reported as processed.
                    if (!Cursor.CursorIsTrapped && self.Target == Player.Get)
                    {
                        // The prefab is loaded by resource path and instantiated through Injected
                        // at the cursor's world position with no rotation. Generate is then called
                        // on the new CursorTrapGenerator.
                        Injected.Instantiate(
                                ResourceManager.Get<CursorTrapGenerator>("Gameplay/Dungeons/Common/SnotTrap_Chains/SnotTrap_Chains"),
                                Cursor.CursorWorldPosition,
                                UnityEngine.Quaternion.identity)
                            .Generate();
                    }
                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // This is the Radiance-element twin of CursorTrapEffect, with the same guard and flow
            // but its own chain prefab.
            repo.AddImprint(EffectTypeId.CursorTrapEffectRadiance, new EffectImprint(EffectKind.CursorTrap)
            {
                Category = EffectCategory.Positive,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Radiance,

                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    if (!Cursor.CursorIsTrapped && self.Target == Player.Get)
                    {
                        Injected.Instantiate(
                                ResourceManager.Get<CursorTrapGenerator>("Gameplay/Dungeons/Common/SnotTrap_ChainsRadiance/SnotTrap_ChainsRadiance"),
                                Cursor.CursorWorldPosition,
                                UnityEngine.Quaternion.identity)
                            .Generate();
                    }
                    return self.EffectId.AsProcessed().AsList();
                }
            });
        }
    }
}
