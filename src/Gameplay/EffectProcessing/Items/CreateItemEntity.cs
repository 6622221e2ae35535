/*
 * Creates a bare entity in the shared item context for callers to fill with components.
 */
using CodeBase.Gameplay.Mechanics.Items;

namespace Gameplay.EffectProcessing.Items
{
    public static class CreateItemEntity
    {
        public static ItemEntity Empty() => Contexts.sharedInstance.item.CreateEntity();
    }
}
