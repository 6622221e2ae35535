/*
 * Registers two companion buffs. When processed by the initiator, each reapplies a status on the
 * player, with Player.Get as both target and source, carrying the imprint's value and a duration
 * of 30. The uncle's buff reapplies ChangeAbsorption at 0.2 with a barrier fx. The apprentice's
 * buff reapplies RavenShieldStatus at 0.25 and keeps that status's own fx. Each reports its own id
 * as processed.
 */
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.EntityIds.Consts;
using StaticData.Repositories.Effects;
using EffectBuilding = StaticData.Repositories.Effects.EffectBuilding;
using Gameplay.EffectProcessing;
using Element = Mechanics.Element;

namespace CodeBase.StaticData.Repositories.Effects
{
    public class FirstHeroFightCompanions
    {
        public static void AddTo(Assets.CodeBase.StaticData.Repositories.EffectRepository repo)
        {
            // Kind is assigned ResistChange after the constructor runs, so any Kind the
            // constructor set from ApplyEffect is overwritten.
            repo.AddImprint(EffectTypeId.UnclesBuff, new EffectImprint(EffectKind.ApplyEffect)
            {
                Kind = EffectKind.ResistChange,
                Category = EffectCategory.Positive,
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Element = Element.Meta,
                EffectValue = 0.2f,
                Duration = 30,
                PrerequisitesSatisfied = (
                    (self, affections, initiator, initiatorAffections) => self.isInitiator
                ),
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The buff's own id is passed as the source id. TimeLeft is set to the full
                    // Duration, so each application starts with all 30 remaining.
                    EffectBuilding.StatusBuilder.ReapplyStatus(EffectDescription.FromId(EffectTypeId.ChangeAbsorption), Player.Get, Player.Get, self.EffectId, true)
                        .ReplaceFxPrefabPath("Visuals/Fx/Barrier/Barrier")
                        .ReplaceEffectValue(self.EffectValue)
                        .ReplaceDuration(self.Duration)
                        .ReplaceTimeLeft(self.Duration);
                    return self.EffectId.AsProcessed().AsList();
                }
            });

            repo.AddImprint(EffectTypeId.ApprenticeBuff, new EffectImprint(EffectKind.ApplyEffect)
            {
                Kind = EffectKind.ResistChange,
                Category = EffectCategory.Positive,
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Element = Element.Meta,
                EffectValue = 0.25f,
                Duration = 30,
                PrerequisitesSatisfied = (
                    (self, affections, initiator, initiatorAffections) => self.isInitiator
                ),
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // There is no ReplaceFxPrefabPath here, so the reapplied status keeps whatever
                    // fx its description defines.
                    EffectBuilding.StatusBuilder.ReapplyStatus(EffectDescription.FromId(EffectTypeId.RavenShieldStatus), Player.Get, Player.Get, self.EffectId, true)
                        .ReplaceEffectValue(self.EffectValue)
                        .ReplaceDuration(self.Duration)
                        .ReplaceTimeLeft(self.Duration);
                    return self.EffectId.AsProcessed().AsList();
                }
            });
        }
    }
}
