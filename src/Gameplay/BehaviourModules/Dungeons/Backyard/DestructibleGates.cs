/*
 * Plays DamageFx each time the gates' monster takes damage, except once the monster is dead or the
 * fx object is gone; the handler is attached in OnAwake.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Common;
using Common.Extensions;
using Gameplay.Combat.Attacks;
using Gameplay.Combat.Characters;
using View.Components.VisualFx;

namespace Gameplay.BehaviourModules.Dungeons.Backyard
{
  public class DestructibleGates : DestructableObject
  {
    public VisualFx DamageFx;
    
    protected override void OnAwake()
    {
      base.OnAwake();
      Parent.Monster.DamageTaken += OnDamageTaken;
    }

    private void OnDamageTaken(TakenDamage dmg)
    {
      if (!Monster.IsDead && !DamageFx.IsDestroyedOrNull())
      {
        DamageFx.Play();
      }
    }
  }
}
