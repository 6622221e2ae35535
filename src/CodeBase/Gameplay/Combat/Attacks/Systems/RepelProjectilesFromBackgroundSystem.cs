/*
 * When a background projectile attack becomes parried, reverses the projectile and marks the
 * player's CannonballRepelStatus effect as unapplied.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.StaticData.EntityIds;
using Entitas;
using Gameplay.EffectProcessing.Common;

namespace CodeBase.Gameplay.Combat.Attacks.Systems
{
  public class RepelProjectilesFromBackgroundSystem : ReactiveSystem<AttackEntity>
  {
    public RepelProjectilesFromBackgroundSystem(AttackContext attackContext) : base(attackContext) { }

    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
      context.CreateCollector(AttackMatcher.Parried.Added());

    protected override bool Filter(AttackEntity attack) =>
      attack.isParried && attack.hasProjectileFromBackground;

    protected override void Execute(System.Collections.Generic.List<AttackEntity> attacks)
    {
      foreach (AttackEntity attack in attacks)
      {
        // Nothing happens if the stored projectile reference converts to false.
        if(attack.ProjectileFromBackground)
        {
          attack.ProjectileFromBackground.Reverse();
          // The null-conditional means a player without this status is left untouched.
          Player.Get.Status(EffectTypeId.CannonballRepelStatus)
            ?.With(x => x.isUnapplied = true);
        }
      }
    }
  }
}
