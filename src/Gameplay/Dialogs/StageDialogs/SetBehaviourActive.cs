/*
 * Pairs a System.Type with an on/off flag; DialogLine uses it for both behaviours and components.
 */
using System;

namespace Gameplay.Dialogs.StageDialogs
{
    public class SetBehaviourActive
    {
        public Type Type;
        public bool Active;

        public SetBehaviourActive(Type type, bool active)
        {
            Type = type;
            Active = active;
        }
    }
}
