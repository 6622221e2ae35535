/*
 * Flag component with no fields; only its presence on an entity matters.
 */
namespace Gameplay.Spellcast
{
    public class Interrupted : Entitas.IComponent { }
}
