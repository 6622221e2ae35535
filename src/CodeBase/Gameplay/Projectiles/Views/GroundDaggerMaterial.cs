/*
 * Gives each dagger renderer its own material copy, so the per-dagger shader values below change
 * only that instance. Awake also picks a random main-texture offset when any are configured.
 * SetGroundY writes the ground line plus GroundOffset, so y 2 with offset −0.2 sets 1.8.
 */
using Assets.CodeBase.Common.Extensions;
using Common;
using UnityEngine;

namespace CodeBase.Gameplay.Projectiles.Views
{
  public class GroundDaggerMaterial : MonoBehaviour
  {
    public Renderer Renderer;
    public FloatValue GroundOffset = new (-0.2f);
    public Vector2[] RandomTextureOffsets = {};
    private static readonly int GroundYPropertyID = Shader.PropertyToID("_GroundY");
    private static readonly int MainTexPropertyID = Shader.PropertyToID("_MainTex");

    private void Awake()
    {
      Renderer.material = new Material(Renderer.material);
      SetRandomOffset();
    }

    private void SetRandomOffset()
    {
      if (RandomTextureOffsets.IsNullOrEmpty())
        return;
      
      Vector2 offset = RandomTextureOffsets.PickRandom();
      Renderer.material.SetTextureOffset(MainTexPropertyID, offset);
    }

    public void SetGroundY(float y) =>
      Renderer.material.SetFloat(GroundYPropertyID, y + GroundOffset.Value());
  }
}
