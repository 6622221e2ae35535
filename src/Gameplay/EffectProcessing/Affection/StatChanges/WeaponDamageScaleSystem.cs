/*
 * Scales the player's damage range by the equipped weapon's damage scaling on each batch of player
 * stat recalculations. With no item in the Weapon slot it does nothing. Otherwise the MinDamage
 * and MaxDamage Mods are both multiplied by 1 plus the weapon's modifier, so a modifier of 0.25
 * gives a factor of 1.25.
 */
using System.Collections.Generic;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Gameplay;
using CodeBase.Common.Extensions;
using Data.Stats;
using Entitas;
using Infrastructure.Injection;
using Mechanics;

namespace Gameplay.EffectProcessing.Affection.StatChanges
{
  public class WeaponDamageScaleSystem : ReactiveSystem<AffectionEntity>
  {
    private readonly LazyResolve<Player> _playerRef;

    public WeaponDamageScaleSystem(IContext<AffectionEntity> context, LazyResolve<Player> playerLazyResolve)
      : base(context) =>
      _playerRef = playerLazyResolve;

    protected override ICollector<AffectionEntity> GetTrigger(IContext<AffectionEntity> context) =>
      context.CreateCollector(AffectionMatcher.AllOf(AffectionMatcher.RequestStatRecalculate,
        AffectionMatcher.Target).Added());

    protected override bool Filter(AffectionEntity entity) => entity.hasTarget && entity.Target == Player.Get;

    /// <summary>
    /// The scaling runs once per batch, however many player requests were collected.
    /// </summary>
    protected override void Execute(List<AffectionEntity> entities)
    {
      Player player = _playerRef.Value;

      var weapon = player.GameData.GearData.SlotsByType[GearSlotTypeId.Weapon].Item;

      if (weapon == null)
        return;

      StatsData playerStatsData = player.GameData.StatsData;
      float damageModifier = weapon.DamageScalingModifier();

      playerStatsData.Stats.MultiplyMod(StatsMain.MinDamage, 1.0f + damageModifier);

      playerStatsData.Stats.MultiplyMod(StatsMain.MaxDamage, 1.0f + damageModifier);
    }
  }
}
