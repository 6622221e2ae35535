/*
 * Sends one ramp colour offset to every listed RampMaterialSwapper at once. The four presets pass
 * the named constants through the same Swap call.
 */
using CodeBase.View.Fx;
using UnityEngine;

namespace Assets.CodeBase.View.Components.Animation
{
    public class AtticMoonColorSwapper : MonoBehaviour
    {
        public const float Blue = 0.9f;
        public const float Yellow = 0.6f;
        public const float Purple = 0.3f;
        public const float Red = 0.1f;
        public RampMaterialSwapper[] Swappers = new RampMaterialSwapper[] {};

        public void Swap(float colorOffset)
        {
            // The array defaults to empty, so with nothing assigned Swap does nothing.
            for (int i = 0; i < Swappers.Length; i++)
            {
                Swappers[i].Swap(colorOffset);
            }
        }

        public void SwapBlue()
        {
            Swap(Blue);
        }

        public void SwapYellow()
        {
           Swap(Yellow);
        }

        public void SwapPurple()
        {
            Swap(Purple);
        }

        public void SwapRed()
        {
            Swap(Red);
        }
    }
}
