/*
 * Registers the SedateAnimal effect, which has an Aoe of 20 and runs only when its entity is the
 * initiator. It kills the target only if the target's attached entity carries the SedateAnimal
 * quest mark. Any other target is left untouched, but the effect is still reported processed.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;

namespace StaticData.Repositories.Effects
{
    public class Greedfort
    {
        public static void AddTo(EffectRepository repo)
        {
            repo.AddImprint(EffectTypeId.SedateAnimal, new EffectImprint
            {
                Category = CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
                Element = Mechanics.Element.Meta,
                Aoe = 20,

                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
                    self.isInitiator,

                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    var targetEntity = self.Target.AttachedEntity();

                    // The property pattern is false for a null attached entity, so targets without
                    // one are skipped.
                    if (targetEntity is {hasQuestMark: true, QuestMark: Mechanics.EntityQuestMark.SedateAnimal})
                    {
                        // The last damage source is removed before Kill, so Kill runs with no
                        // damage source recorded on the attached entity.
                        if (self.Target.AttachedEntity()?.hasLastDamageSource ?? false)
                            self.Target.AttachedEntity().RemoveLastDamageSource();
                        
                        self.Target.Kill();
                    }

                    return self.EffectId.AsProcessed().AsList();
                },
            });
        }
    }
}
