/*
 * On Initialize, copies the minion's currently active sprite into Renderer, which must be assigned
 * beforehand.
 */
using UnityEngine;

namespace Assets.CodeBase.View.Controllers.Enemies
{
    public class KeepLastFrameDeathLogic : MonoBehaviour, IDeathLogic
    {
        public SpriteRenderer Renderer;

        public void Initialize(MinionController controller)
        {
            Renderer.sprite = controller.Graphics.ActiveSprite;
        }
    }
}
