/*
 * Flag component with no fields; an entity either carries it or not.
 */
namespace Gameplay.Spellcast
{
    public class Succeeded : Entitas.IComponent { }
}
