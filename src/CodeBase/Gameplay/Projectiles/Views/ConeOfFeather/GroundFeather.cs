/*
 * A ground dagger variant that, after the base throw, pushes its renderer away from the target
 * point.
 */
using Assets.CodeBase.Common.Extensions;
using UnityEngine;

namespace CodeBase.Gameplay.Projectiles.Views.ConeOfFeather
{
  public class GroundFeather : GroundDagger
  {
    public float VerticalOffset = 0.3f;

    public override void Throw(Vector2 target, Vector2 targetScale, float speed, LeanTweenType ease = LeanTweenType.linear)
    {
      base.Throw(target, targetScale, speed, ease);
      SetVerticalOffset(target);
    }

    private void SetVerticalOffset(Vector2 target)
    {
      Transform rendererTransform = GroundDaggerMaterial.Renderer.transform;
      Vector3 position = rendererTransform.position;
      Vector2 point = position.XY() - target;
      // The push is VerticalOffset scaled by the renderer's world y scale, so 0.3 with a y scale
      // of 2 moves it 0.6 units. A renderer sitting exactly on the target normalizes to zero and
      // does not move.
      point = point.normalized * (VerticalOffset * rendererTransform.lossyScale.y);
      position += point.AddZ();
      rendererTransform.position = position;
    }

    public Renderer Renderer => 
      GroundDaggerMaterial.Renderer;
  }
}
