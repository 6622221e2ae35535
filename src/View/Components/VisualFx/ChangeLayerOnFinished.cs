/*
 * Moves a SpriteFX's renderer onto the Monsters0 sorting layer once that effect raises Finished.
 * It subscribes in OnAwake and unsubscribes in CleanUp, so the handler is not left attached.
 */
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers;

namespace View.Components.VisualFx
{
    public class ChangeLayerOnFinished : ControllerBase
    {
        public SpriteFX SpriteFx;
        
        protected override void OnAwake()
        {
            base.OnAwake();
            SpriteFx.Finished += ChangeLayer;
        }

        public override void CleanUp()
        {
            base.CleanUp();
            SpriteFx.Finished -= ChangeLayer;
        }

        private void ChangeLayer()
        {
            SpriteFx.SpriteRenderer.sortingLayerName = "Monsters0";
        }
    }
}
