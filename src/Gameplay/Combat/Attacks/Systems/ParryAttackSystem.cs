/*
 * Parries attacks that touch a hit catcher while it is parrying. For each parrying catcher, any
 * attack still checking parry whose id is among the catcher's contacts is flagged parried and
 * destructed. A parry effect is then created from the catcher's producer against the attack's
 * producer, and it is moved to the attack's hit impact position when the attack has one.
 */
using Assets.CodeBase.Common.Extensions;
using CodeBase.Infrastructure.Systems;
using Entitas;
using JetBrains.Annotations;

namespace Gameplay.Combat.Attacks.Systems {
  [UsedImplicitly]
  public class ParryAttackSystem : BufferedExecuteSystem<AttackEntity> {
    private readonly IGroup<AttackEntity> _attacks;
    private readonly IGroup<GameEntity> _hitCatchers;

    public ParryAttackSystem(AttackContext attackContext, GameContext game) {
      _attacks = attackContext.GetGroup(AttackMatcher.AllOf(
        AttackMatcher.Id,
        AttackMatcher.Producer,
        AttackMatcher.CheckingParry));

      _hitCatchers = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.HitCatcher,
        GameMatcher.Parrying,
        GameMatcher.Contacts));
    }

    public override void Execute() {
      foreach (GameEntity hitCatcher in _hitCatchers) {
        // Setting Parried and Destructed does not remove an attack from this group, so later
        // catchers in the same pass still see it.
        foreach (AttackEntity attack in _attacks.GetEntities(Buffer)) {
          if (hitCatcher.Contacts.Contains(attack.Id)) {
            attack.isParried = true;
            attack.isDestructed = true;
            EffectEntity effect = Gameplay.EffectProcessing.Common.CreateEffectEntity.AsParry(
              hitCatcher.Producer, attack.Producer);

            effect
              .Do(x => {
                x.ReplaceWorldPosition(attack.HitImpactPosition);
              }, attack.hasHitImpactPosition);
          }
        }
      }
    }
  }
}
