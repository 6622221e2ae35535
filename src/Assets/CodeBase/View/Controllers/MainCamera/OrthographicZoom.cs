/*
 * Zooms the main camera by scaling its orthographic size with a multiplier, and moves this
 * object's x toward a zoom target and back. Update runs at most one of zoom-out or zoom-in, then
 * recomputes the camera size only when the multiplier has changed. Tweens from CameraController
 * that write OrthSizeMultiplier take effect this way. While Zooming is true, CameraController
 * stops moving the camera.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Common;
using Time = UnityEngine.Time;
using Com.LuisPedroFonseca.ProCamera2D;

using UnityEngine;

namespace Assets.CodeBase.View.Controllers.MainCamera
{
  public class OrthographicZoom : ControllerBase
  {
    private const float PixelsPerUnit = 100;
    private const float UnitsPerPixel = 0.01f;
    private const float ZoomInDuration = 0.5f;
    private const float Smooth = 0.35f;
    public const float SizeZoomInMultiplier = 0.95833f;
    public const float SizeDefaultMultiplier = 1;
    
    public ProCamera2D ProCamera2D;
    
    private float _defaultOrthSize;
    private Vector3 _originalPos;
    private bool _shouldZoomOut;
    private float _startMoveTime;
    private Transform _zoomTarget;
    private bool ShouldZoomToTarget => _zoomTarget != null;
    public bool Zooming => ShouldZoomToTarget || _shouldZoomOut;
    public Camera UICamera;
    public Camera MainCamera;
    public float OrthSizeMultiplier;
    private float _prevOrthSizeMultiplier;

    protected override void OnAwake()
    {
      base.OnAwake();
      _defaultOrthSize = 3.6f;
      OrthSizeMultiplier = 1;
      _prevOrthSizeMultiplier = 1;
      UICamera.orthographicSize = _defaultOrthSize;
    }

    public override void Update()
    {
      if (_shouldZoomOut)
        DoZoomOut();
      else if (ShouldZoomToTarget)
        DoZoomIn();

      if (_prevOrthSizeMultiplier != OrthSizeMultiplier)
      {
        // Orthographic size is half the visible height, so a world height of 7.2 at multiplier
        // 0.95833 gives a size of about 3.45.
        MainCamera.orthographicSize = ProCamera2D.ScreenSizeInWorldCoordinates.y * 0.5f * OrthSizeMultiplier;
        _prevOrthSizeMultiplier = OrthSizeMultiplier;
      }
    }

    public void ZoomToTarget(Transform target)
    { 
      // The start position is kept only for the first target, so switching targets mid-zoom still
      // returns to where zooming began.
      if (_zoomTarget == null)
        _originalPos = transform.position;

      _shouldZoomOut = false;
      _zoomTarget = target;

      _startMoveTime = Game.Time.Current;
    }
    
    public void ZoomOut() => _shouldZoomOut = true;
    
    private void DoZoomIn()
    {
      // Zooming in lasts 0.5 seconds from the last ZoomToTarget, and the view then holds until
      // ZoomOut. At 60 fps the multiplier moves about 0.0016 per frame.
      if (Game.Time.Current - _startMoveTime <= ZoomInDuration)
      {
        OrthSizeMultiplier = Mathf.MoveTowards(OrthSizeMultiplier, SizeZoomInMultiplier, Time.deltaTime * Smooth / _defaultOrthSize);
        float x = Mathf.Lerp(transform.position.x, _zoomTarget.position.x, Time.deltaTime * Smooth);
        transform.position = new Vector3(x, transform.position.y, -10);
      }
    }

    private void DoZoomOut()
    {
      OrthSizeMultiplier = Mathf.Lerp(OrthSizeMultiplier, SizeDefaultMultiplier, Time.deltaTime * 10 * Smooth);

      float x = Mathf.Lerp(transform.position.x, _originalPos.x, Time.deltaTime * 10 * Smooth);
      transform.position = new Vector3(x, transform.position.y, -10);

      // The zoom-out ends once the multiplier is within 0.01 of the default, and the object snaps
      // back to the start position.
      if (System.Math.Abs(OrthSizeMultiplier - SizeDefaultMultiplier) < UnitsPerPixel)
      {
        transform.position = _originalPos.Z(-10);
        Reset();
      }
    }

    public void Reset()
    {
      _zoomTarget = null;
      _shouldZoomOut = false;
      ResetSizeOnly();
    }

    public void ResetSizeOnly() =>
      OrthSizeMultiplier = SizeDefaultMultiplier;
  }
}
