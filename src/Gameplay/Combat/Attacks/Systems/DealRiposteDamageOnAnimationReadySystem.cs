/*
 * Deals riposte damage when a game entity signals that it is ready for it. Reacting to
 * ReadyForRiposteDamage being added, it walks every riposte swing that has damage, position,
 * element and producer, and creates a riposte-origin damage effect on that entity. It then clears
 * the entity's flag, plays blood, two camera shakes and a screen ripple at the attack, and marks
 * the attack destructed.
 */
using System.Collections.Generic;
using Assets.CodeBase.View.Controllers;
using Assets.Entitas;
using Entitas;
using Gameplay.EffectProcessing.Common;
using Infrastructure.InputService;
using JetBrains.Annotations;
using UnityEngine;

namespace Gameplay.Combat.Attacks.Systems {
  [UsedImplicitly]
  public class DealRiposteDamageOnAnimationReadySystem : ReactiveSystem<GameEntity> {
    private readonly InputService _inputService;
    private readonly IGroup<AttackEntity> _riposteAttacks;

    public DealRiposteDamageOnAnimationReadySystem(GameContext game, AttackContext attacks, InputService inputService) : base(game) {
      _inputService = inputService;
      _riposteAttacks = attacks.GetGroup(AttackMatcher
        .AllOf(
          AttackMatcher.RiposteSwing,
          AttackMatcher.Damage,
          AttackMatcher.WorldPosition,
          AttackMatcher.Element,
          AttackMatcher.Producer));
      _inputService = inputService;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
      context.CreateCollector(GameMatcher.ReadyForRiposteDamage.Added());

    protected override bool Filter(GameEntity entity) =>
      entity.isReadyForRiposteDamage;

    protected override void Execute(List<GameEntity> entities) {
      foreach (GameEntity entity in entities) {
        // Every riposte swing in the group is applied to this entity and then flagged destructed.
        foreach (AttackEntity attack in _riposteAttacks) {
          CreateEffectEntity.AsDamageEffect(attack.Damage, attack.WorldPosition, attack.Element, global::Mechanics.DamageOrigin.Riposte, attack.Producer, entity.Affectable);
          entity.isReadyForRiposteDamage = false;

          // Blood is positioned from the target's appearance, not from the attack's world
          // position.
          SpatterBlood(entity.Affectable.Appearance);
          CreateEntity.AsCameraShake();
          CreateEntity.AsLongZoomCameraShake();
          CreateEntity.AsRippleScreenFx().AddWorldPosition(attack.WorldPosition);
          attack.isDestructed = true;
        }
      }
    }

    /// <summary>
    /// The blood direction follows the way the appearance faces: TurnDirection sets the sign of the
    /// 2.5 horizontal factor, so a turn of -1 gives -2.5.
    /// </summary>
    private static void SpatterBlood(Assets.CodeBase.View.Abstract.IAppearance appearance) {
      Vector3 position = appearance.transform.position;
      int turnSign = appearance.TurnDirection;
      Blood.PlayBackBlood(position, 250, turnSign * 2.5f);
      Blood.PlayFront(position, 400, turnSign * 2.5f);
      Blood.PlaySpatter();
    }
  }
}
