/*
 * Field-less flag component; its presence on an entity is the data.
 */
namespace Gameplay.Spellcast
{
    public class Casting : Entitas.IComponent { }
}
