/*
 * Ties a sub-part of a monster to its main monster. Unless MortalPart is set, the part's own
 * monster is made immortal. With EffectsGoOnMainMonster, the hittable's entity takes the main
 * monster as its affectable, so effects land there directly. Otherwise each damage the part takes
 * is re-issued against the main monster with the same value, element, origin and source, with
 * sounds muted.
 */
using CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.StaticData.Repositories.Extensions;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.Entitas;
using Gameplay.Combat.Attacks;
using UnityEngine;

namespace Gameplay.BehaviourModules.Common
{
  public class MonsterPart : EnemyDependant
  {
    public MinionController MainMonster;
    public bool EffectsGoOnMainMonster;
    public bool MortalPart;
    private HittableObject _hittable;

    protected override void OnAwake()
    {
      base.OnAwake();
      _hittable = GetComponent<HittableObject>();
    }

    protected override void OnStart()
    {
      base.OnStart();
      if (!MortalPart)
      {
        Parent.Monster.Immortalize();
      }
      if (EffectsGoOnMainMonster)
      {
        _hittable.Parent.MinionEntity.ReplaceAffectable(MainMonster.Monster);
        return;
      }
      Parent.Monster.DamageTaken += DamageTaken;
    }

    private void DamageTaken(TakenDamage takenDamage)
    {
      CreateEntity.AsDamage(takenDamage.ActualDamage, takenDamage.WorldPos, takenDamage.Element,
        takenDamage.Origin, takenDamage.LastSource.Affectable, MainMonster.Affectable, takenDamage.IsPure,
        false, takenDamage.IsElectric).isMutedSounds = true;
    }
    
    /// <summary>
    /// Removing a handler that the early return in OnStart never added is harmless for C# events.
    /// </summary>
    public override void CleanUp()
    {
      Parent.Monster.DamageTaken -= DamageTaken;
      base.CleanUp();
    }
  }
}
