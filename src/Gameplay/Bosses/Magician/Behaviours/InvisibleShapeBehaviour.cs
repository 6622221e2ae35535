/*
 * Prepares the magician's invisible shape at start by setting its damage threshold, making the
 * route's monster immortal and deactivating the shape. On entering battle, it forwards damage from
 * the route monster to the boss and registers the shape and route on a boss-dependant entity. The
 * second-phase systems find them on that entity.
 */
namespace Gameplay.Bosses.Magician.Behaviours {
  using Assets.CodeBase.Gameplay.BehaviourModules;
  using Assets.CodeBase.StaticData.Repositories.Extensions;
  using CodeBase.Gameplay.Common.Behaviours;
  using Midgets;
  using Combat.Attacks;

  public class InvisibleShapeBehaviour : BehaviourModule {
    public float InvisiblePhaseDamageThreshold = 2f;
    
    public MovingOnRoute InvisibleShapeRoute;
    public MagicianInvisibleShape InvisibleShape;

    protected override void OnStart() {
      base.OnStart();
      Parent.OnEnteredBattle += SetupInvisibleShape;
      
      InvisibleShape.DamageThreshold = InvisiblePhaseDamageThreshold;
      InvisibleShapeRoute.Monster.Immortalize();
      InvisibleShape.Deactivate();
    }

    private void SetupInvisibleShape() {
      InvisibleShapeRoute.Monster.DamageTaken += TransferDamageToParentWhenInvisible;
      
      CreateBossEntity.AsBossDependant()
        .AddInvisibleShape(InvisibleShape)
        .AddInvisibleShapeRoute(InvisibleShapeRoute);
    }

    private void TransferDamageToParentWhenInvisible(TakenDamage takenDamage) {
      // Damage outside the disappeared phase is not passed on. The immortal route monster simply
      // absorbs it.
      if (Parent.MinionEntity.isDisappeared) {
        Parent.Monster.ModifyCurrentHp(-takenDamage.ActualDamage);
      }
    }

    /// <summary>
    /// The damage subscription is added only in SetupInvisibleShape, but it is removed here whether
    /// the battle was entered or not.
    /// </summary>
    public override void CleanUp() {
      base.CleanUp();
      InvisibleShapeRoute.Monster.DamageTaken -= TransferDamageToParentWhenInvisible;
      Parent.OnEnteredBattle -= SetupInvisibleShape;
    }
  }
}
