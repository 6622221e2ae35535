/*
 * Handles each BonusDisplayRefreshRequest item entity by retinting the occupied frames of the gear
 * slots that belong to the full set. While an unfinished set-bonus affection exists, those frames
 * turn gold and an AllSet achievement update is created; otherwise they turn white. The request
 * entity is then destroyed directly.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.Entitas;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Gameplay.EffectProcessing.Items.ItemStats;
using Infrastructure.Injection;
using Infrastructure.Injection.Systems;
using System.Linq;
using UnityEngine;

namespace Gameplay.EffectProcessing.Items.ItemStats
{
    public class DisplayBuildSetBonusSystem : BufferedExecuteSystem<ItemEntity>
    {
        private readonly LazyResolve<GearController> _gear;
        private readonly IGroup<AffectionEntity> _setBonuses;
        private readonly IGroup<ItemEntity> _requests;

        public DisplayBuildSetBonusSystem(ItemContext itemContext, AffectionContext affections, 
            LazyResolve<GearController> gear) : base(4)
        {
            _gear = gear;
            // ProcessingFinished bonuses are excluded, and ArmorSetBonusSystem runs earlier in the
            // same feature, so this count already reflects the bonus it just recomputed.
            _setBonuses = affections.GetGroup(AffectionMatcher.AllOf(AffectionMatcher.SetBonus)
                .NoneOf(AffectionMatcher.ProcessingFinished));
            
            _requests = itemContext.GetGroup(ItemMatcher.BonusDisplayRefreshRequest);
        }

        public override void Execute()
        {
            // The entities are copied into the buffer first, so destroying each request inside the
            // loop does not disturb the iteration.
            foreach (var itemEntity in _requests.GetEntities(Buffer))
            {
                foreach (var slotController in _gear.Value.SlotControllers)
                {
                    if (ArmorSetBonusSystem.FullSet.Contains(slotController.SlotTypeId))
                    {
                        if (_setBonuses.count > 0)
                        {
                            // One update with value 1 is created for each full-set slot controller
                            // found, so a single request can produce several updates.
                            CreateEntity.AsAchievementUpdate(AchievementTypeId.AllSet, 1);
                            slotController.OccupiedFrame.color = Colors.GoldColor;
                        }
                        else
                            slotController.OccupiedFrame.color = Color.white;
                    }
                }
                
                // The request is destroyed here instead of being flagged Destructed, so it never
                // reaches the item cleanup systems.
                itemEntity.Destroy();
            }
        }
    }
}
