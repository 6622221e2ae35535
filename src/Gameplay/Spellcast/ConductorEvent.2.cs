/*
 * Marker component; CleanupConductorEventsSystem destroys every game entity carrying it each
 * cleanup.
 */
namespace Gameplay.Spellcast
{
    public class ConductorEvent : Entitas.IComponent { }
}
