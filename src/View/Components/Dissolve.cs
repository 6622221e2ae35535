/*
 * Fades this GameObject's alpha to zero once the controller starts, after a configurable delay.
 */
using Common;
using Assets.CodeBase.View.Controllers;

namespace View.Components
{
    public class Dissolve : ControllerBase
    {
        public float Duration = 1;
        public float StartDelay;
        
        protected override void OnStart()
        {
            base.OnStart();
            // After StartDelay seconds, LeanTween animates the alpha to 0 over Duration seconds.
            Delay.For(StartDelay, () =>
            {
                LeanTween.alpha(gameObject, 0, Duration);    
            });   
        }
    }
}
