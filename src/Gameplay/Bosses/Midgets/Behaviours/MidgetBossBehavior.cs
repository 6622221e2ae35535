/*
 * Sets up the midget boss's behaviour module. On awake it swaps the enemy sprite's material for
 * one loaded from Resources. On start it binds two conductor animation-frame callbacks to flags on
 * the minion entity. When the boss enters battle, the module grants stun and freeze immunities,
 * moves the boss to enemy spot 1, tags its minion entity as boss, midget boss and first phase, may
 * apply a penalty effect, and disables its arbiter. Killing the boss records the defeat in player
 * knowledge, and CleanUp raises a boss-cleanup entity.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.StaticData;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.Entitas;
using DG.Tweening;
using Entitas;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using UnityEngine;
using Action = System.Action;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

namespace Gameplay.Bosses.Midgets.Behaviours
{
  public class MidgetBossBehavior : BehaviourModule
  {
    private const string MaterialPath = "Gameplay/Enemies/Midgets/boss/Materials/midgetBossMat";

    private EnemyPackController _enemyPack;

    /// <summary>
    /// Reads and writes the enemy sprite renderer's material directly. The setter in OnAwake runs
    /// before OnStart, so the minion entity later receives the loaded material.
    /// </summary>
    private Material Material
    {
      get => Parent.Graphics.SrEnemy.material;
      set => Parent.Graphics.SrEnemy.material = value;
    }

    protected override void OnAwake()
    {
      base.OnAwake();
      Material = Resources.Load<Material>(MaterialPath);
    }

    protected override void OnStart()
    {
      base.OnStart();
      _enemyPack = Assets.CodeBase.Common.Game.EnemyPack;

      SubscribeConductor();
      Parent.OnEnteredBattle +=
        () =>
        {
          Monster.State.ImmunityToEffects.AddRange(new[]
          {
            EffectTypeId.Stun,
            EffectTypeId.StunStatus,
            EffectTypeId.FreezeApplier,
            EffectTypeId.FreezeBuildupGainer,
            EffectTypeId.Freeze
          });
          
          // Index 1 needs the pack to hold at least two spots.
          _enemyPack.PlaceOnSpot(Parent, _enemyPack.EnemySpots[1]);

          Parent
            .MinionEntity.AddTransform(transform)
            .AddMaterial(Material)
            .ReplacePhase(BossPhase.First)
            .With(x => x.isEnteredFirstPhase = true)
            .With(x => x.isMidgetBoss = true)
            .With(x => x.isBoss = true)
            .With(x => x.isWaitingSetup = true);

          // The penalty is applied only if the dialog flag was set earlier in play; the boss is
          // both source and target of the effect.
          if (Player.Knowledge.Dialogs.MidgetCaves.BossAffectedByTaintedPart)
          {
            CreateEffectEntity.AsEffect(
              EffectDescription.FromId(EffectTypeId.MorzokPenalty),
              Monster, Monster);
          }

          Parent.Arbiter.Disable();
        };

      Parent.MonsterKilled += _ => { Player.Knowledge.Dialogs.MidgetCaves.BossDefeated = true; };
    }

    private void SubscribeConductor()
    {
      EnemyConductor conductor = Parent.Conductor;
      // Each damage frame only raises a flag. DamageSacrificeTargetSystem acts on the first flag,
      // and SetupPikeAttackSystem acts on the second.
      conductor.DamageFrameCallback = () => Parent.MinionEntity.isPerformedSacrificialAttack = true;
      conductor.Damage2FrameCallback = () => Parent.MinionEntity.isPerformedAttack = true;
    }

    public override void CleanUp()
    {
      base.CleanUp();
      CreateEntity.Empty().AddAffectable(Monster).isCleaningBossUp = true;
    }
  }
}
