/*
 * An enemy that can be staggered and shown being riposted, with a Unity-style transform.
 */
using UnityEngine;

namespace Assets.CodeBase.View.Controllers.Enemies
{
    public interface IRipostable
    {
        void Stagger();
        void AnimateBeingRiposted();
        Transform transform { get; }
    }
}
