/*
 * Converts a strong simple player attack into a riposte swing when the attack lands on a staggered
 * entity. Reacting to PlayerAttack being added, it casts at the attack's position against
 * staggered entities that can be hit. If one is found, the attack stops being simple, so
 * DealAttackDamageSystem skips it. It then takes the riposte origin, the target's affectable and
 * the target's ripostable.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Entitas;
using Gameplay.GamePhysics;
using JetBrains.Annotations;
using Mechanics;

namespace Gameplay.Combat.Attacks.Systems {
  [UsedImplicitly]
  public class ChangeToRiposteOnStaggeredTargetSystem : ReactiveSystem<AttackEntity> {
    private readonly IPhysicsCast _physicsCast;
    private readonly IGroup<GameEntity> _staggeredTargets;

    public ChangeToRiposteOnStaggeredTargetSystem(AttackContext attacks, GameContext game, IPhysicsCast physicsCast) : base(attacks) {
      _physicsCast = physicsCast;
      // Only staggered entities are candidates, so a strong hit on any other enemy stays a simple
      // attack.
      _staggeredTargets = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.Staggered,
        GameMatcher.HitDetector,
        GameMatcher.FrontOrderable,
        GameMatcher.Affectable));
    }

    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
      context.CreateCollector(AttackMatcher.PlayerAttack.Added());

    protected override bool Filter(AttackEntity attack) =>
      attack.isPlayerAttack &&
      attack.isSimpleAttack &&
      attack.isStrongAttack;

    protected override void Execute(List<AttackEntity> attacks) {
      foreach (AttackEntity attack in attacks) {
        GameEntity target = _physicsCast.FrontMostTarget(attack.WorldPosition, _staggeredTargets);
        
        if (target != null) {
          attack.isSimpleAttack = false;
          attack.isRiposteSwing = true;
          
          // Strike sprites and delay are removed only when present, because Entitas throws when
          // removing a component the entity lacks. Without the delay, MarkAttackReadyToHitSystem
          // can pick the attack up without waiting.
          attack
            .Do(x => {
              x.RemoveStrikeSpritesPath();
            }, attack.hasStrikeSpritesPath)
            .Do(x => {
                x.RemoveDelay();
            }, attack.hasDelay)
            .ReplaceOrigin(DamageOrigin.Riposte)
            .ReplaceTarget(target.Affectable)
            .ReplaceRipostable(target.Ripostable);
        }
      }
    }
  }
}
