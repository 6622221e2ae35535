/*
 * Copies the parent renderer's horizontal and vertical flip onto this renderer once, at Start.
 */
using UnityEngine;

namespace Assets.View.TechArt
{
  [RequireComponent(typeof(SpriteRenderer))]
  public class FlipByParent : MonoBehaviour
  {
    public SpriteRenderer ParentRenderer;
    public SpriteRenderer Renderer;

    private void Start()
    {
      Renderer.flipX = ParentRenderer.flipX;
      Renderer.flipY = ParentRenderer.flipY;
    }
  }
}
