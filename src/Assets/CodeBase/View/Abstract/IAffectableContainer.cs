/*
 * Pairs a gameplay IAffectable with a settable world position for the object that shows it.
 */
using Assets.CodeBase.Gameplay.Mechanics;
using UnityEngine;

namespace Assets.CodeBase.View.Abstract
{
    public interface IAffectableContainer
    {
        IAffectable Affectable { get; }
        Vector3 WorldPosition { get; set; }
    }
}
