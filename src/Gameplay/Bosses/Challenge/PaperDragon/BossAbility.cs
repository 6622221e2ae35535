/*
 * Boss-context flags that mark the bomb-drop and hanging-object ability entities.
 */
using Entitas;

namespace Gameplay.Bosses.Challenge.PaperDragon
{
    [Boss]
    public class DropBombsAbility : IComponent
    {
    }

    [Boss]
    public class HangedObjectsAbility : IComponent
    {
    }
}
