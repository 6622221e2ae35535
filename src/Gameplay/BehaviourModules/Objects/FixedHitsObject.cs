/*
 * Builds the monster record for a hittable scene object from the inspector settings of its
 * HittableObject base. InitMonsterSub creates a FixedHitsKillableMonster with MaxHp and applies
 * conditional setup through With. It then hooks the parent's kill event and the new monster's
 * damage event. Damage on a living monster plays DamageFx. A kill runs the base handling first,
 * then plays DestroyFx.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Gameplay.Mechanics.Monsters;
using Gameplay.Combat.Attacks;
using UnityEngine;
using View.Components.VisualFx;

namespace Gameplay.BehaviourModules.Objects
{
  public class FixedHitsObject : HittableObject
  {
    public VisualFx DamageFx;
    public VisualFx DestroyFx;

    protected override void InitMonsterSub(string monsterName)
    {
      // The second argument to With is the condition for that step. Unless NoElementalImmunity is
      // set, the five elemental resistances are set to 1 and effect immunity is added. HP
      // replenishment and stamina replenishment are turned off without any condition.
      Parent!.SetMonster(new FixedHitsKillableMonster(monsterName, MaxHp)
        .With(x => x.HitboxVertices = HitBoxData.Vertices, HitBoxData != null)
        .With(x => x.BehaviourModules?.Clear())
        .With(x => x.MainStats[global::Mechanics.StatsMain.ResistBlood].Base = 1f, !NoElementalImmunity)
        .With(x => x.MainStats[global::Mechanics.StatsMain.ResistRadiance].Base = 1f, !NoElementalImmunity)
        .With(x => x.MainStats[global::Mechanics.StatsMain.ResistFire].Base = 1f, !NoElementalImmunity)
        .With(x => x.MainStats[global::Mechanics.StatsMain.ResistIce].Base = 1f, !NoElementalImmunity)
        .With(x => x.MainStats[global::Mechanics.StatsMain.ResistPoison].Base = 1f, !NoElementalImmunity)
        .With(x => x.State.AddEffectImmune(), !NoElementalImmunity)
        .With(x => x.State.RemoveReplenishingHp())
        .With(x => x.State.IsReplenishingStamina = false)
        .With(x => x.Toughness = Toughness)
        .With(x => x.ToughDamageModifier = DamageModifier, DamageModifier > 0f)
        .With(x => x.Substance = Substance));

      // These subscriptions come after SetMonster, so Parent.Monster below refers to the monster
      // just created.
      Parent!.MonsterKilled += OnMonsterSubKilled;
      Parent!.DontDestroyOnBattleCleanup = DontDestroyOnBattleCleanup;

      Parent!.Monster.DamageTaken += OnDamageTaken;
    }

    private void OnDamageTaken(TakenDamage dmg)
    {
      // Hits below 1 after reductions, and hits taken once the monster is dead, play no damage
      // effect.
      if (Monster.IsDead == false && dmg.ActualDamage >= 1)
      {
        DamageFx?.Play();
      }
    }

    protected override void OnMonsterSubKilled(MonsterKilledArgs e)
    {
      base.OnMonsterSubKilled(e);
      DestroyFx?.PlayWithChildren();
    }
  }
}
