/*
 * Component storing the attack prefab that initialization copies onto spawned start entities.
 */
using Entitas;

namespace Gameplay.DirectedAttacks
{
    public class DirectedAttackPrefab : IComponent
    {
        public Behaviors.DirectedAttack Value;
    }
}
