/*
 * If a skill has an ascending item, adds a durability roll request for that item as a new item
 * entity, then returns the same skill so calls can be chained.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.View.Controllers.Gear;
using Infrastructure.Injection;

using CodeBase.Infrastructure.Systems;

namespace Gameplay.EffectProcessing.Items.ItemAscension
{
    public static class ItemAscensionExtensions
    {
        public static GameEntity ResolveItemAscension(this GameEntity skill)
        {
            if (skill.hasAscendingItem)
            {
                Item item = skill.AscendingItem;

                // No durability step is added here, unlike the spender path that scales cost by
                // step.
                CreateItemEntity
                    .Empty()
                    .AddId(item.InstanceId)
                    .AddItem(item)
                    .AddAscension(item.Ascension)
                    .isDurabilityRollRequest = true;
            }

            return skill;
        }
    }
}
