/*
 * Serializable parry hint made of a timing float and a Vector3 position.
 */
using System;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    [Serializable]
    public class ParryHintData
    {
        public float Timing;
        public Vector3 Position;
    }
}
