/*
 * Grants the PhoenixSoul flag to a ring that lacks it. It charges a fixed 0.65 weight and returns
 * 0 without setting the flag when the budget is short.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;

namespace Gameplay.Managers.Loot.StatGenerator
{
    public class PhoenixSoulStatGenerator : RandomStatGenerator
    {
        private const float WeightPrice = .65f;
        
        public override bool Prepare(Item item)
        {
            // Refusing rings that already have the flag keeps the flag from being bought twice.
            return item.IsRing() && !item.PhoenixSoul;
        }

        public override float Generate(Item item, float maxWeight)
        {
            if (WeightPrice > maxWeight)
            {
                return 0;
            }
            
            item.PhoenixSoul = true;
            return WeightPrice;
        }

        public override float MinWeightRequired(Item item)
        {
            return WeightPrice;
        }
    }
}
