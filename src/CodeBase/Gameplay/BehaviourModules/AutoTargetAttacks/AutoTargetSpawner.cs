/*
 * Fires one shot at the hero from near the screen edge, in stages. SpawnTarget picks a screen
 * point, places the aim mover at its world position and launches it. When the mover reaches the
 * hero it reports the target and offset, which starts the aim animation. When that animation
 * finishes, a bullet is fired from the same screen point toward the target, with a smoke trail
 * along its path. On hit, an attack entity is built and passed to the bullet's hit impact. The
 * screen point, target, bullet and trail fields hold only the most recent shot.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.CodeBase.View.PlayerInput.Commands;
using CodeBase.Gameplay.Projectiles.Views;
using CodeBase.Gameplay.BehaviourModules.Common;
using Common;
using Gameplay.Combat.Attacks;
using Mechanics;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.AutoTargetAttacks
{
  public class AutoTargetSpawner : MonoBehaviour
  {
    private CameraController _cameraController;

    public AutoHeroAimMover AutoTarget;
    public AutoAttackAimAnimation animation;
    public Bullet ProjectilePrefab;
    public AutoTargetSmokeTrail TrailPrefab;
    public bool SpawnOnAwake;
    public bool SpawnFromTop;

    public float ProjectileSpeed = 15;
    public float ParryCheckDuration = 0.2f;
    private Vector3 _screenSpawn;
    [SerializeField] private AttackSettings _attackSettings;

    private Transform _target;
    private Vector2 _activeTargetOffset;
    private Bullet _bullet;
    private AutoTargetSmokeTrail _trail;
    private AttackEntity _attackEntity;

    [Inject]
    private void Construct(CameraController cameraController)
    {
      _cameraController = cameraController;
    }

    private void Start()
    {
      if (SpawnOnAwake)
      {
        SpawnTarget();
      }
      
    }

    public void SpawnTarget()
    {
      var camera = _cameraController.Camera.GameCamera;
      _screenSpawn = ScreenSpawnPoint(camera);
      var worldPos = camera.ScreenToWorldPoint(_screenSpawn).Z(0);
      AutoTarget.transform.position = worldPos;
      AutoTarget.Launch(OnAimFound);
    }

    /// <summary>
    /// From the top, the point is 50 px above the top edge, with x in 30–70% of the width when
    /// moving forward and 20–60% otherwise. For a 1920×1080 camera moving forward that gives y 1130
    /// and x in 576–1344. From the side, y is 40–80% of the height and x sits 50 px in from the
    /// right edge when moving forward, otherwise from the left.
    /// </summary>
    private Vector3 ScreenSpawnPoint(Camera gameCamera)
    {
      float height;
      float width;
      if (SpawnFromTop)
      {
        height = gameCamera.pixelHeight + 50;
        width = _cameraController.WindowDirection == MoveDirection.Forward
          ? UnityEngine.Random.Range(gameCamera.pixelWidth * 0.3f, gameCamera.pixelWidth * 0.7f)
          : UnityEngine.Random.Range(gameCamera.pixelWidth * 0.2f, gameCamera.pixelWidth * 0.6f);
      }
      else
      {
        height = UnityEngine.Random.Range(gameCamera.pixelHeight * 0.4f, gameCamera.pixelHeight * 0.8f);
        width = _cameraController.WindowDirection == MoveDirection.Forward ? gameCamera.pixelWidth - 50 : 50;
      }

      return new Vector3(width, height, 0);
    }

    private void OnAimFound(Transform target, Vector2 offset)
    {
      _target = target;
      _activeTargetOffset = offset;
      Debug.Log($"OnAimFound");
      animation.Play(SpawnProjectile);
    }

    public void SpawnProjectile()
    {
      Debug.Log($"SpawnProjectile");
      var camera = _cameraController.Camera.GameCamera;
      // The stored screen point is converted again here, so the bullet starts from the same spot
      // on screen even if the camera has moved since SpawnTarget.
      var spawnWorldPoint = camera.ScreenToWorldPoint(_screenSpawn).Z(0);
      Vector3 towardsTarget = TargetPosition() - spawnWorldPoint;
      // The impulse point lies 50 units along the direction to the target's current position, so
      // the bullet keeps flying past the target. The trail takes only its direction from this
      // point.
      Vector3 impulsePoint = spawnWorldPoint + towardsTarget.normalized * 50;
      _bullet = ProjectilePrefab.Instantiate();
      _bullet.transform.position = spawnWorldPoint;
      _bullet.LookAt(impulsePoint);
      _bullet.Shoot(spawnWorldPoint, impulsePoint, ProjectileSpeed, OnProjectileReached);
      _trail = TrailPrefab.Instantiate();
      _trail.Place(spawnWorldPoint, impulsePoint, _bullet.transform);
    }

    private Vector3 TargetPosition() => (_target.position.XY() + _activeTargetOffset);

    private void OnProjectileReached(Vector3 pos, Collider2D collider2D)
    {
      Debug.Log($"hit");
      _trail.BulletStopped();
      // The hit position is the target point at impact time, not the reported pos. Effect lists
      // are added only when they are non-empty.
      _attackEntity = CreateAttackEntity.Empty()
        .WithNewId()
        .AddProducer(global::Gameplay.EffectProcessing.EnvironmentProducer.Instance)
        .AddOrigin(DamageOrigin.FastStrike)
        .AddWorldPosition(TargetPosition())
        .AddFrontOrder(0)
        .AddStrikeSpritesPath("Visuals/Fx/Blood/defaultHitImpact")
        .AddParryCheckDuration(ParryCheckDuration)
        .AddDamage(_attackSettings.Damage)
        .Do(x => x.AddEffects(_attackSettings.Effects), !_attackSettings.Effects.IsNullOrEmpty())
        .Do(x => x.AddGuaranteedEffects(_attackSettings.GuaranteedEffects), !_attackSettings.GuaranteedEffects.IsNullOrEmpty())
        .AddElement(Element.Physical)
        .With(x => x.isWindingUp = true)
        .With(x => x.isSimpleAttack = true);

      _bullet.GetComponentInChildren<HitImpact>()
        .ActivateDefault(_attackEntity.Id);

      // The entity is built in the winding-up state and the hit impact is activated with its id;
      // only then is it switched to the parry check.
      _attackEntity.isWindingUp = false;
      _attackEntity.isCheckingParry = true;
    }
  }
}
