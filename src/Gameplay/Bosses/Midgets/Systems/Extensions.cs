/*
 * Tweens a material's transfusion opacity property with LeanTween, from 0 to 1 for on and from 1
 * to 0 for off, over the given seconds. Tweens are bound to the battle object, and the returned
 * LTDescr lets callers chain or cancel them.
 */
using UnityEngine;
using static Assets.CodeBase.Common.Game;

namespace Gameplay.Bosses.Midgets.Systems
{
    public static class Extensions
    {
        private static readonly int TransfusingOpacity = Shader.PropertyToID("_TransfusingOpacity");

        public static LTDescr LerpTransfusionOpacityOn(this Material material, float time) =>
            LeanTween.value(Battle.gameObject, 
                v => material.SetFloat(TransfusingOpacity, v), 
                0f, 
                1f, 
                time);

        public static LTDescr LerpTransfusionOpacityOff(this Material material, float time) =>
            LeanTween.value(Battle.gameObject, 
                v => material.SetFloat(TransfusingOpacity, v), 
                1f, 
                0f, 
                time);
    }
}
