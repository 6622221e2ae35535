/*
 * Int key with a primary index, allowing one entity per value in each context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
namespace Gameplay.Components
{
    [Game, Attack]
    public class Id : IComponent
    {
        [PrimaryEntityIndex]
        public int Value;
    }
}
