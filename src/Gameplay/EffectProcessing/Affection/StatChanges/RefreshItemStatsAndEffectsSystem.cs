/*
 * Resyncs an item's stat affections and effects on the player after a RequestItemRefresh. For each
 * request, the item's existing stat affections are either rewritten with the item's current values
 * or destroyed. Every effect tagged with the item's InstanceId is destroyed, and fresh effects are
 * created from the item's two effect lists and tagged with that id. The request entity is then
 * marked destructed, and one stat recalculation request for the player is queued for the whole
 * batch.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.CreationCleanupData.Service;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Common.Extensions;
using CodeBase.Common.Systems;
using Entitas;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;

namespace Gameplay.EffectProcessing.Affection.StatChanges
{
  public class RefreshItemStatsAndEffectsSystem : BufferedReactiveSystem<ItemEntity, ItemEntity>
  {
    private readonly AffectionContext _affections;
    private readonly EffectContext _effects;

    public RefreshItemStatsAndEffectsSystem(IContext<ItemEntity> context, AffectionContext affections,
      EffectContext effects) : base(context)
    {
      _affections = affections;
      _effects = effects;
    }

    protected override ICollector<ItemEntity> GetTrigger(IContext<ItemEntity> context) =>
      context.CreateCollector(
        ItemMatcher.AllOf(ItemMatcher.RequestItemRefresh, ItemMatcher.Item).NoneOf(ItemMatcher.Destructed).Added());

    protected override bool Filter(ItemEntity entity) =>
      entity.isRequestItemRefresh && entity.hasItem && !entity.isDestructed;

    protected override void Execute(List<ItemEntity> entities)
    {
      foreach (ItemEntity itemEntity in entities)
      {
        ChangeStats(itemEntity.Item);
        // Deleting must come before adding, because the new effects carry the same ItemId and
        // would otherwise be found and destroyed as well.
        DeleteEffects(itemEntity.Item);
        AddEffects(itemEntity.Item);

        itemEntity.isDestructed = true;
      }

      // One recalculation request covers every item in the batch, and none is queued when no item
      // was processed.
      if (!entities.IsNullOrEmpty())
        CreateAffectionEntity
          .Empty()
          .AddTarget(Player.Get)
          .isRequestStatRecalculate = true;
    }

    private void ChangeStats(Item item)
    {
      // This step only updates or removes affections already linked to the item; it creates none
      // for stats the item newly has.
      foreach (AffectionEntity itemAffection in _affections.GetEntitiesWithItemId(item.InstanceId))
      {
        // Finished affections keep their last value.
        if (itemAffection.isProcessingFinished)
          continue;

        var statType = itemAffection.statChanged.Stat;

        // A stat value at or below float.Epsilon, including 0 and negatives, removes the
        // affection; a value of 12 rewrites the change to 12.
        if (item.Stats.SafeValue(statType) <= float.Epsilon)
        {
          itemAffection.isDestructed = true;
          continue;
        }

        itemAffection.ReplaceStatChanged(statType, item.Stats[statType]);
      }
    }

    private void DeleteEffects(Item item)
    {
      foreach (EffectEntity effect in _effects.GetEntitiesWithItemId(item.InstanceId))
        effect.isDestructed = true;
    }

    private void AddEffects(Item item)
    {
      if (!item.MandatoryEffects.IsNullOrEmpty())
      {
        foreach (EffectDescription effect in item.MandatoryEffects)
        {
          var entity = CreateEffectEntity.AsEffect(effect, Player.Get, Player.Get, false);
          // This ItemId tag is what DeleteEffects looks up on the next refresh of the same item.
          entity.ReplaceItemId(item.InstanceId);
        }
      }

      if (!item.Effects.IsNullOrEmpty())
      {
        foreach (EffectDescription effect in item.Effects)
        {
          var entity = CreateEffectEntity.AsEffect(effect, Player.Get, Player.Get, false);
          entity.ReplaceItemId(item.InstanceId);
        }
      }
    }
  }
}
