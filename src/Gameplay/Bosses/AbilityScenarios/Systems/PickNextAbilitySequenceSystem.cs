/*
 * Reacts to newly added next-ability requests. For each request, if any boss-dependent ability
 * entities exist, they are handed to the ability picker. The request is then destroyed either way,
 * so each request leads to at most one pick.
 */
using System.Collections.Generic;
using Entitas;
using Gameplay.Bosses.AbilityScenarios.Sequences;

namespace Gameplay.Bosses.AbilityScenarios.Systems
{
    public class PickNextAbilitySequenceSystem : ReactiveSystem<BossEntity>
    {
        private readonly IGroup<BossEntity> _abilities;
        /// <summary>
        /// Filled by GetEntities, so no new array is allocated per request.
        /// </summary>
        private readonly List<BossEntity> _abilityBuffer = new(8);
        private readonly IBossAbilityPicker _abilityPicker;

        public PickNextAbilitySequenceSystem(BossContext bossContext, IBossAbilityPicker abilityPicker)
            : base(bossContext)
        {
            _abilityPicker = abilityPicker;
            _abilities = bossContext.GetGroup(BossMatcher.AllOf(
                BossMatcher.BossDependant,
                BossMatcher.Ability));
        }

        protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
            context.CreateCollector(
                BossMatcher.NextAbilityNodeRequest.Added());

        protected override bool Filter(BossEntity entity) => entity.isNextAbilityNodeRequest;

        protected override void Execute(List<BossEntity> requests)
        {
            foreach (BossEntity request in requests)
            {
                if (_abilities.count > 0)
                    _abilityPicker.ChooseNextAbility(_abilities.GetEntities(_abilityBuffer));
                
                // The request is destroyed even when there are no abilities, so a pending request
                // cannot block RequestNextAbilitySequenceSystem forever.
                request.Destroy();
            }
        }
    }
}
