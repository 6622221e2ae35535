/*
 * Draws a straight smoke strip along a projectile's launch direction and then fades it out. Place
 * centers and rotates the object on that direction, with a length taken from its own x scale. It
 * also sets the initial shader values and schedules the fade after FadeOutDelay; BulletStopped
 * starts the fade at once instead. While the bullet exists, Update writes into _Left how far along
 * x the bullet has travelled. The fade raises the strip, lowers _Right and raises _ScaleY, then
 * destroys the GameObject.
 */
using CodeBase.Common;
using Common;
using Common.Extensions;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.AutoTargetAttacks
{
  [RequireComponent(typeof(Renderer))]
  public class AutoTargetSmokeTrail : MonoBehaviour
  {
    private static readonly int LeftProperty = Shader.PropertyToID("_Left");
    private static readonly int RightProperty = Shader.PropertyToID("_Right");
    private static readonly int ScaleYProperty = Shader.PropertyToID("_ScaleY");

    public float FadeOutTime = 1.5f;
    public float UpDistance = 0.5f;
    public float FadeOutDelay = 0.8f;

    private Vector2 _from;
    private Vector2 _to;
    private Transform _bullet;
    private Vector3 _startPosition;

    private MaterialPropertyBlock _propertyBlock;
    private Renderer _renderer;
    private DelayToken _delayed;

    private void Awake()
    {
      _renderer = GetComponent<Renderer>();
      _propertyBlock = new MaterialPropertyBlock();
      _renderer.GetPropertyBlock(_propertyBlock);
    }

    public void Place(Vector2 from, Vector2 to, Transform bullet)
    {
      _bullet = bullet;
      _from = from;
      // The end point is one object length along the direction, not the passed to. For example, x
      // scale 8, from (0,0) and to (50,0) give _to (8,0) and a center of (4,0).
      float length = Mathf.Abs(transform.lossyScale.x);
      Vector2 direction = (to - from).normalized;
      _to = from + direction * length;
      Vector2 center = Vector2.Lerp(from, _to, 0.5f);
      transform.position = _startPosition = center;
      float angle = Mathf.Rad2Deg * Mathf.Atan2(direction.y, direction.x);

      Quaternion q = Quaternion.Euler(0, 0, angle);
      transform.rotation = q;

      _propertyBlock.SetFloat(LeftProperty, 1);
      _propertyBlock.SetFloat(ScaleYProperty, 0.7f);
      _propertyBlock.SetFloat(RightProperty, 1);
      _renderer.SetPropertyBlock(_propertyBlock);
      // The token is kept so BulletStopped can cancel the pending fade.
      _delayed = Delay.For(FadeOutDelay, DelayedFadeOut);
    }

    private void DelayedFadeOut()
    {
      _delayed = null;
      FadeOutAnimation();
    }
    public void BulletStopped()
    {
      _delayed.SafeDestroy();
      _delayed = null;
      FadeOutAnimation();
    }

    private void FadeOutAnimation()
    {
      LeanTween.value(gameObject, FadeOut, 0, 1, FadeOutTime)
        .setOnComplete(() => Destroy(gameObject));
    }
    
    private void FadeOut(float t)
    {
      // Over t from 0 to 1, _Right falls from 1.5 to 0 and _ScaleY grows from 0.7 to 1.5. At t 0.5
      // they are 0.75 and 1.1.
      _propertyBlock.SetFloat(RightProperty, (1 - t) * 1.5f);
      _propertyBlock.SetFloat(ScaleYProperty, t * 0.8f + 0.7f);
      _renderer.SetPropertyBlock(_propertyBlock);
      // The rise is added to _startPosition, not the current position, so it does not accumulate
      // across frames.
      transform.position = _startPosition + Vector3.up * (t * UpDistance);
    }

    private void Update()
    {
      if (_bullet.IsDestroyedOrNull())
      {
        return;
      }

      float bulletCoord = _bullet.position.x;
      // left is 1 minus the bullet's x progress from _from to _to. With _from.x 0, _to.x 8 and the
      // bullet at x 2, it is 0.75. It is not clamped, so once the bullet passes _to it goes below
      // 0.
      float left = 1 - (bulletCoord - _from.x) / (_to.x - _from.x);
      _propertyBlock.SetFloat(LeftProperty, left);
      _renderer.SetPropertyBlock(_propertyBlock);
    }
  }
}
