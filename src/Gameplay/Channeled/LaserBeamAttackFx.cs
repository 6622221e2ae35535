/*
 * Renders a beam as stretched quads, one direct line and an optional redirected line, and toggles
 * the origin, target and redirected fx objects on every Beam call. Hiding happens either instantly
 * by deactivation or by enabling SelfDeactivateAnimated.
 */
using Common;
using CodeBase.View.Components;
using UnityEngine;

namespace Gameplay.Channeled
{
  public class LaserBeamAttackFx : ChanneledAttackFx
  {
    public MeshRenderer DirectLine;
    public MeshRenderer RedirectedLine;
    public Transform TargetTransform, OriginTransform, RedirectedTransform;
    public AudioSource AudioSource;
    public bool FixedPosition;
    public float TargetFxOffset = 0.3f;
    public float BeamWidthOverride = 0.4f;
    public SelfDeactivateAnimated SelfDeactivateAnimated;

    protected override void OnAwake()
    {
      base.OnAwake();
      
      SetLineInvisible(true);
      SetActiveOriginFx(false);
      SetActiveTargetFx(false);
      SetActiveRedirectedFx(false);
    }

    /// <summary>
    /// With a SelfDeactivateAnimated assigned and a non-instant call, the direct line is left to
    /// that component. The redirected line is always deactivated at once.
    /// </summary>
    private void SetLineInvisible(bool instant)
    {
      if (SelfDeactivateAnimated && !instant)
      {
        SelfDeactivateAnimated.enabled = true;
      }
      else
        DirectLine.gameObject.SetActive(false);
      if (RedirectedLine)
        RedirectedLine.gameObject.SetActive(false);
    }

    /// <summary>
    /// Turns SelfDeactivateAnimated back off, undoing what SetLineInvisible did when the previous
    /// beam ended.
    /// </summary>
    public override void AttackStarted()
    {
      if(SelfDeactivateAnimated)
        SelfDeactivateAnimated.enabled = false;
      base.AttackStarted();
      AudioSource?.Play();
    }

    public override void Beam(Vector3 origin, Vector3 target, Vector3 redirect,
      bool targetFx, bool originFx, bool redirectedFx)
    {
      SetActiveOriginFx(originFx);
      SetActiveTargetFx(targetFx);
      SetActiveRedirectedFx(redirectedFx);
      transform.position = origin;
      OriginTransform.position = origin;
      if (redirectedFx)
      {
        TargetTransform.position = redirect;
      }
      else if (targetFx)
      {
        var vec = target - origin;
        var dir = vec.normalized;
        // Example: origin (0,0), target (2,0) and offset 0.3 give (2.3,0). Because target is
        // reassigned, the direct line also extends to that point.
        target = origin + dir * (vec.magnitude + TargetFxOffset);
        TargetTransform.position = target;
      }

      PlaceLine(origin, target, DirectLine);
      if (redirectedFx)
      {
        PlaceLine(target, redirect, RedirectedLine);
        // The redirected fx sits 0.05 left of the deflection point.
        RedirectedTransform.position = target + Vector3.left * 0.05f;
      }
      else if(RedirectedLine)
        RedirectedLine.gameObject.SetActive(false);
    }

    /// <summary>
    /// Centres the quad between the points, sets its x scale to the length and its y scale to
    /// BeamWidthOverride, and turns it to face along the line. With FixedPosition the quad is only
    /// activated.
    /// </summary>
    private void PlaceLine(Vector3 origin, Vector3 target, MeshRenderer quad)
    {
      target.z = origin.z;
      quad.gameObject.SetActive(true);
      if (!FixedPosition)
      {
        var quadTransform = quad.transform;
        quadTransform.position = Vector3.Lerp(origin, target, 0.5f);
        var vec = origin - target;
        quadTransform.localScale = new Vector3(vec.magnitude, BeamWidthOverride, 1);
        // Example: origin (0,0) and target (2,2) give a length of about 2.83 and a rotation of
        // -135°.
        float rotation = 180 / Mathf.PI * Mathf.Atan2(vec.y, vec.x);
        var newRotation = Quaternion.Euler(0, 0, rotation);
        quadTransform.rotation = newRotation;
      }
    }

    public override void Cancel() => 
      NonActivePhase();

    private void SetActiveTargetFx(bool active) =>
      TargetTransform.gameObject.SetActive(active);

    private void SetActiveOriginFx(bool active) =>
      OriginTransform.gameObject.SetActive(active);

    private void SetActiveRedirectedFx(bool active)
    {
      if (RedirectedTransform)
        RedirectedTransform.gameObject.SetActive(active);
    }

    /// <summary>
    /// Declared with new, so calls through a ChanneledAttackFx reference reach the empty base
    /// method. This one runs through Cancel and DeconstructionPhase.
    /// </summary>
    private new void NonActivePhase()
    {
      if (AudioSource)
      {
        AudioSource.Stop();
      }

      SetActiveTargetFx(false);
      SetActiveOriginFx(false);
      SetActiveRedirectedFx(false);
      // Hides instantly when the object is inactive in the hierarchy, since components on inactive
      // objects do not update.
      SetLineInvisible(!gameObject.activeInHierarchy);
    }

    public override void DeconstructionPhase() =>
      NonActivePhase();

    public override void AnticipationPhase(Vector3 position)
    {
      base.AnticipationPhase(position);
    }
  }
}
