/*
 * Flag component with no fields; an entity either has it or not.
 */
namespace Gameplay.Spellcast
{
    public class Cast : Entitas.IComponent { }
}
