/*
 * Attack-context flag component with no data; Entitas exposes it as a boolean is-property.
 */
using Entitas.CodeGeneration.Attributes;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    [Attack]
    public class CrystalSwordAttack : Entitas.IComponent
    {
    }
}
