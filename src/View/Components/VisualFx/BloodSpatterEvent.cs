/*
 * Gives the object a public parameterless hook that plays a pooled blood spatter through the Blood
 * helper with fixed arguments.
 */
using Assets.CodeBase.View.Controllers;
using JetBrains.Annotations;
using UnityEngine;

namespace View.Components.VisualFx
{
    public class BloodSpatterEvent : MonoBehaviour
    {
        [UsedImplicitly]
        public void BloodSpatter()
        {
            Blood.PlaySpatterPooled(-1, false);
        }
    }
}
