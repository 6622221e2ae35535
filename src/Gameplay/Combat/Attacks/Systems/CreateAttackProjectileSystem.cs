/*
 * Launches a monster's custom projectile after an attack that carries projectile settings deals
 * damage. The producer's affectable id is used to find its game entity, and that entity's monster
 * holder supplies a ThrowCustomProjectiles behaviour. The behaviour is given the attack's
 * projectile parameters and launched after the configured delay.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Common;
using Entitas;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using JetBrains.Annotations;
using View.Fx;

namespace Gameplay.Combat.Attacks.Systems {
  [UsedImplicitly]
  public class CreateAttackProjectileSystem : ReactiveSystem<AttackEntity> {
    private readonly GameContext _game;

    public CreateAttackProjectileSystem(AttackContext attackContext, GameContext game) : base(attackContext) => 
      _game = game;

    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
      context.CreateCollector(AttackMatcher.DealtDamage.Added());

    protected override bool Filter(AttackEntity attack) =>
      attack.isDealtDamage && attack.hasAttackProjectile && attack.hasProducer;

    protected override void Execute(List<AttackEntity> attacks) {
      foreach (AttackEntity attack in attacks) {
        GameEntity producerEntity = _game.GetEntityWithAffectableId(attack.Producer.Id);
        // A producer without a game entity, or one without a monster holder, is skipped without
        // error.
        if (producerEntity == null)
          continue;
        
        Assets.CodeBase.View.Controllers.Enemies.Abstract.IGameMonster monsterHolder = producerEntity.GameMonster;
        if (monsterHolder == null)
          continue;

        Assets.CodeBase.Gameplay.BehaviourModules.ThrowCustomProjectiles projectileThrower = monsterHolder.GetBehaviour<Assets.CodeBase.Gameplay.BehaviourModules.ThrowCustomProjectiles>();

        // If the monster lacks the thrower behaviour, or ApplyParams returns null, the
        // null-conditional calls skip the launch.
        projectileThrower?.ApplyParams(attack.AttackProjectile.Projectile)
          ?.LaunchDelayed(attack.AttackProjectile.Delay);
      }
    }
  }
}
