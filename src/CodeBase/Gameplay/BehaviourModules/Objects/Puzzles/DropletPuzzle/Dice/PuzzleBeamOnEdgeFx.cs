/*
 * Shows a glowing highlight where a puzzle beam meets a frame edge. Play makes a per-instance copy
 * of the edge's material and sets the hit point, the color ramp and the starting edge and glow
 * values. For an activated hit, it then tweens edge and glow from their inactive to their
 * activated values with LeanTween. Stop either runs that tween in reverse and hides the object
 * when it ends, or hides it at once for a non-activated hit. The pooling owner reads BeamPosition
 * and BeamColor and sets RemainThisFrame to keep the effect alive.
 */
using System;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Dice
{
  public class PuzzleBeamOnEdgeFx : MonoBehaviour
  {
    /// <summary>
    /// Maps each puzzle color to a ramp texture. Only the first entry for a color is used, and
    /// colors missing here get no ramp.
    /// </summary>
    [SerializeField] private RampByColorData[] _rampByColorData = Array.Empty<RampByColorData>();

    private static readonly int MaterialCenterProperty = Shader.PropertyToID("_Center");
    private static readonly int MaterialEdgeProperty = Shader.PropertyToID("_Edge");
    private static readonly int MaterialGlowProperty = Shader.PropertyToID("_GlowColorPosition");
    private static readonly int MaterialRampProperty = Shader.PropertyToID("_RampTex");
    private static readonly int MaterialRadiusProperty = Shader.PropertyToID("_Radius");
    private static readonly int MaterialNoisePowerProperty = Shader.PropertyToID("_NoisePower");
    private const float InactiveNoisePower = 1.0f;

    public Vector2 BeamPosition;
    public PuzzleColor BeamColor;
    /// <summary>
    /// Set true by Play and by the owner whenever the same hit is reported again. The owner clears
    /// it after each of its LateUpdate passes.
    /// </summary>
    public bool RemainThisFrame;
    public bool Activated;
    public SpriteRenderer SpriteRenderer;

    private PuzzleFrameDiceFxData _data;
    /// <summary>
    /// Handle of the running tween. A new tween uses it to cancel the previous one, so that two
    /// tweens never write the material at once.
    /// </summary>
    private LTDescr _anim;

    /// <summary>
    /// Colors with no ramp entry are given a null ramp texture.
    /// </summary>
    private Texture NoneColorRamp => null;

    public void Play(PuzzleFrameDiceFxData data, Vector3 pos, PuzzleColor color, bool activated)
    {
      this.ActivateGameObject();
      _data = data;
      RemainThisFrame = true;
      Activated = activated;
      // A fresh material copy for each play, so that center, edge and glow changes affect only
      // this sprite and not the shared asset.
      Material material = new Material(data.SelectedMaterial);
      SpriteRenderer.material = material;
      // Only the x and y of the hit point go into the shader center; z and w are zero.
      material.SetVector(MaterialCenterProperty, new Vector4(pos.x, pos.y, 0, 0));
      material.SetTexture(MaterialRampProperty, RampByColor(color));
      material.SetFloat(MaterialEdgeProperty, _data.InactiveEdge);
      material.SetFloat(MaterialGlowProperty, 0);
      SpriteRenderer.sprite = data.SelectedEdge;
      if (activated)
      {
        material.SetFloat(MaterialRadiusProperty, data.Radius);
        StartActivatedAnimation();
      }
      else
      {
        material.SetFloat(MaterialNoisePowerProperty, InactiveNoisePower);
        // Inactive hits use half the radius, so a Radius of 0.1 gives 0.05. They keep noise power
        // at 1 and run no animation.
        material.SetFloat(MaterialRadiusProperty, data.Radius / 2);
      }
    }

    private Texture RampByColor(PuzzleColor color)
    {
      RampByColorData data = _rampByColorData.FirstOrDefault(d => d.Color == color);
      if (data != null)
      {
        return data.RampTexture;
      }

      return NoneColorRamp;
    }

    public void StartActivatedAnimation()
    {
      CancelAnimation();
      // Drives t from 0 to 1 over ActivateTime, and AnimateActivation maps each t to edge and glow
      // values.
      _anim = LeanTween.value(gameObject, AnimateActivation, 0, 1f, _data.ActivateTime);
    }

    private void AnimateActivation(float t)
    {
      // With the default data, t = 0.5 gives edge 6 + (0.5 - 6) * 0.5 = 3.25 and glow 0.4.
      SpriteRenderer.material.SetFloat(MaterialEdgeProperty, Mathf.Lerp(_data.InactiveEdge, _data.ActivatedEdge, t));
      SpriteRenderer.material.SetFloat(MaterialGlowProperty, Mathf.Lerp(0, _data.ActivatedGlowColorPosition, t));
    }
    public void StopActivatedAnimation()
    {
      CancelAnimation();
      // Runs the same mapping from 1 back to 0 over DeactivateTime. The object is hidden only on
      // completion, so the glow fades out first.
      _anim = LeanTween.value(gameObject, AnimateActivation, 1f, 0, _data.DeactivateTime).setOnComplete(()=>this.DeactivateGameObject());
    }

    private void CancelAnimation()
    {
      if (_anim != null)
      {
        // Cancels by tween id, so any other tweens on this GameObject keep running.
        LeanTween.cancel(gameObject, _anim.id);
      }
    }
    public void Stop()
    {
      // Only activated hits have a tween to reverse; inactive ones are hidden straight away.
      if (Activated)
      {
        StopActivatedAnimation();
      }
      else
      {
        this.DeactivateGameObject();
      }
    }
    
    private void OnDestroy()
    {
      CancelAnimation();
    }
    

    [Serializable]
    private class RampByColorData
    {
      public Texture RampTexture;
      public PuzzleColor Color;
    }
  }
}
