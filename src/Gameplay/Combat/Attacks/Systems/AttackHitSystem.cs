/*
 * Resolves each attack that becomes ready to hit into either a miss or a target. A miss roll
 * against the producer's MissChance stat comes first, and a miss marks the attack destructed and
 * shows a localized yellow combat message. Otherwise a physics cast picks the front-most entity at
 * the attack's position from those with a hit detector, front order and affectable. With nothing
 * there, the attack is marked destructed. With a match, that entity's affectable becomes the
 * target and the attack is flagged ReadyToDealDamage for the damage systems.
 */
using System.Collections.Generic;
using Assets.CodeBase.StaticData.Dialogs;
using Entitas;
using Gameplay.GamePhysics;
using Infrastructure.Injection;
using JetBrains.Annotations;
using UnityEngine;
using View.SceneText;

namespace Gameplay.Combat.Attacks.Systems {
  [UsedImplicitly]
  public class AttackHitSystem : ReactiveSystem<AttackEntity> {
    private readonly IGroup<GameEntity> _targets;
    private readonly IPhysicsCast _physicsCast;
    private readonly LazyResolve<SceneTextMaker> _sceneText;

    public AttackHitSystem(
      AttackContext attacks, 
      GameContext game, 
      IPhysicsCast physicsCast, 
      LazyResolve<SceneTextMaker> sceneText) : base(attacks) {
      _physicsCast = physicsCast;
      _sceneText = sceneText;
      // Only entities that have all three components can be chosen as targets.
      _targets = game.GetGroup(GameMatcher.AllOf(GameMatcher.HitDetector, GameMatcher.FrontOrderable, GameMatcher.Affectable));
    }

    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
      context.CreateCollector(AttackMatcher.ReadyToHit.Added());

    protected override bool Filter(AttackEntity attack) =>
      attack.isReadyToHit;

    protected override void Execute(List<AttackEntity> attacks) {
      foreach (AttackEntity attack in attacks) {
        if (MissChanceProc(attack.Producer)) {
          attack.isDestructed = true;
          _sceneText.Value.CombatMessage(attack.WorldPosition, "SceneMessag/Miss".LocalizeOrWarnAndUseTerm(), Color.yellow, true);
        }
        else {
          GameEntity attackedEntity = _physicsCast.FrontMostTarget(attack.WorldPosition, _targets);
          if (attackedEntity == null) {
            attack.isDestructed = true;
          } else {
            attack
              .ReplaceTarget(attackedEntity.Affectable)
              .isReadyToDealDamage = true;
          }
        }
      }
    }
    
    private bool MissChanceProc(Assets.CodeBase.Gameplay.Mechanics.IAffectable attackProducer) {
      // A zero chance returns early without drawing a random number. Otherwise the draw is
      // compared inclusively: with MissChance 0.25, a draw of 0.2 misses and a draw of 0.3 hits,
      // and a chance of 1 or more always misses.
      if (attackProducer.MainStats[global::Mechanics.StatsMain.MissChance].Effective == 0)
        return false;
      return Random.Range(0, 1f) <= attackProducer.MainStats[global::Mechanics.StatsMain.MissChance].Effective;
    }
  }
}
