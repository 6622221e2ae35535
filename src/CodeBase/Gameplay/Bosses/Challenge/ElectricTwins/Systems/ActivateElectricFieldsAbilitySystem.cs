/*
 * Reacts to boss ability entities that gain both ActivateFieldsAbility and Ready. It consumes the
 * ready flag and then tells the electric twins monster's behaviour to activate its fields.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Common;
using Entitas;

namespace CodeBase.Gameplay.Bosses.Challenge.ElectricTwins.Systems
{
    public class ActivateElectricFieldsAbilitySystem : ReactiveSystem<BossEntity>
    {
        private readonly GameContext _game;

        public ActivateElectricFieldsAbilitySystem(BossContext boss, GameContext game) : base(boss) =>
            _game = game;

        protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
            context.CreateCollector(BossMatcher
                .AllOf(BossMatcher.ActivateFieldsAbility, BossMatcher.Ready)
                .Added());

        protected override bool Filter(BossEntity entity) => entity.isActivateFieldsAbility && entity.isReady;

        protected override void Execute(List<BossEntity> abilities)
        {
            foreach (BossEntity ability in abilities)
            {
                // Clearing Ready means the ability fires again only after it is marked ready anew.
                // If the monster has no ElectricTwinsBehaviour, the flag is still cleared and
                // nothing else happens. Two abilities in one batch call ActivateFields twice.
                ability.isReady = false;
                _game.electricTwinsBossEntity.GameMonster.GetBehaviour<ElectricTwinsBehaviour>()?.ActivateFields();
            }
        }
    }
}
