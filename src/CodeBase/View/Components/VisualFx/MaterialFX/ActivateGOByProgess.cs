/*
 * Tween progress that also toggles its own GameObject: on while progress is above zero, off once
 * it drops back to zero.
 */
namespace CodeBase.View.Components.VisualFx.MaterialFX
{
    public class ActivateGOByProgess : TweenProgress
    {
        public override void TurnOn()
        {
            // Reactivated before tweening, since a finished TurnOff leaves the object inactive.
            gameObject.SetActive(true);
            base.TurnOn();
        }

        protected override void OnProgressChanged(float p)
        {
            base.OnProgressChanged(p);
            gameObject.SetActive(p > float.Epsilon);
        }
    }
}
