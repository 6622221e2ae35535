/*
 * Throws a spread of pooled ground feathers across a stretch of floor around a point, one after
 * another. Emit picks a random floor range, prepares the floor randomizer for that span and starts
 * the Launch coroutine. The coroutine spaces the feathers evenly from the left edge to the right
 * edge. Each feather starts from one viewport point and is given a floor y, a depth-based scale, a
 * sorting layer and a sorting order before it is thrown.
 */
using System.Collections;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.MainCamera;
using CodeBase.Gameplay.Projectiles.Views.ConeOfFeather;
using CodeBase.View.Controllers.Locations;
using Common;
using UnityEngine;
using View.Fx;
using Zenject;

namespace CodeBase.Gameplay.Projectiles.Views
{
  public class ConeProjectileEmitter : MonoBehaviour
  {
    [Tooltip("Viewport 0,0 - 1,1")] public Vector2 EmitterViewPortPosition = new Vector2(0.1f, 1.1f);

    public PointsOnFloorRandomizer PointsOnFloorRandomizer;
    public FloatValue FloorRange = new FloatValue(4, 5);
    public FloatValue Speed = new FloatValue( 6, 7);
    public int Count = 30;
    public FloatValue EmitTime = new (1);
    public FloatValue ScaleOnBackground = new (1);
    public FloatValue ScaleOnForeground = new (1);
    private Camera _camera;

    public GroundFeather Prefab;
    public bool EmitOnStart;
    private ComponentPool<GroundFeather> _objectPool;

    private void Awake() => 
      Warm();

    private void Start()
    {
      if (EmitOnStart)
        EmitAtCurrentPosition();
    }

    /// <summary>
    /// The pool is created in Awake with Count instances, before Start can call
    /// EmitAtCurrentPosition.
    /// </summary>
    private void Warm() => 
      _objectPool = new ComponentPool<GroundFeather>(transform, Prefab, Count);

    [Inject]
    private void Construct(CameraController controller) =>
      _camera = controller.Camera.GameCamera;

    public void Emit(Vector2 position)
    {
      // The randomized range is the full width, so half of it is used as the radius on each side
      // of the centre.
      float centerRange = FloorRange.Value() / 2;
      PointsOnFloorRandomizer.Prepare(position, centerRange);
      StartCoroutine(Launch(centerRange, position));
    }

    public void EmitAtCurrentPosition() => 
      Emit(transform.position);

    private GroundFeather Projectile() => 
      _objectPool.Get();

    private IEnumerator Launch(float radius, Vector2 targetPosition)
    {
      float centerX = targetPosition.x;
      Vector2 from = FromPosition(centerX);

      for (float i = 0; i < Count - 1; ++i)
      {
        // With Count 30 and radius 2, the loop runs for i 0 to 28. x goes from centre−2 up to
        // centre+2·(27/29), and the last feather is placed exactly at centre+2.
        float x = centerX + Mathf.Lerp(-radius, radius, i / (Count - 1));
        Launch(Projectile(), from, x, (int) i);
        // The loop makes Count−1 waits of EmitTime/(Count−1), so the whole spread takes about
        // EmitTime.
        yield return new WaitForSeconds(EmitTime.Value() / (Count - 1));
      }

      Launch(Projectile(), from, centerX + radius, Count - 1);
      yield return null;
    }

    private Vector2 FromPosition(float targetX)
    {
      Vector2 emitterWorldPosition = EmitterViewPortPosition;

      // When the target is in the left half of the view, the emitter x is mirrored, so 0.1 becomes
      // 0.9. The feathers then come from the opposite side of the screen.
      if (_camera.WorldToViewportPoint(new Vector3(targetX, 0, 0)).x < 0.5f)
        emitterWorldPosition.x = 1 - emitterWorldPosition.x;
      
      return _camera.ViewportToWorldPoint(emitterWorldPosition);
    }

    private void Launch(GroundFeather projectile, Vector2 from, float x, int i)
    {
      projectile.transform.position = from.AddZ(0);
      float y = PointsOnFloorRandomizer.RandomPointYByX(x);
      float relativeYPosition = PointsOnFloorRandomizer.RelativePositionOnFloor(y);
      // A relative floor position of 0 gives the foreground scale and 1 gives the background
      // scale.
      Vector2 scaleRange = Vector2.Lerp(Vector2.one * ScaleOnForeground.Value(), Vector2.one * ScaleOnBackground.Value(), relativeYPosition);
      
      string sortingLayer = PointsOnFloorRandomizer.FloorSortingLayers.LayerByY(y);
      FxLayers.SetLayerAndOrder(projectile.Renderer, sortingLayer, sortingLayer);
      // Feathers nearer the foreground get up to 1000 extra sorting order, so they draw over
      // feathers further back on the same layer.
      projectile.Renderer.sortingOrder += (int) (1000 * (1 - relativeYPosition));
      projectile.Throw(new Vector2(x, y), scaleRange, Speed.Value(), LeanTweenType.linear);
    }
  }
}
