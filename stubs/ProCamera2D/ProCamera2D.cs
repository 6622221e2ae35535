// Plain stand-in for ProCamera2D (Com.LuisPedroFonseca.ProCamera2D): keeps targets and settings set on it, moves no camera.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class CameraTarget
    {
        public Transform TargetTransform;
        public float TargetInfluenceH = 1f;
        public float TargetInfluenceV = 1f;
        public Vector2 TargetOffset;
    }

    [RequireComponent(typeof(Camera))]
    public class ProCamera2D : MonoBehaviour
    {
        public static ProCamera2D Instance { get; private set; }

        public Camera GameCamera;
        public List<CameraTarget> CameraTargets = new List<CameraTarget>();
        public float HorizontalFollowSmoothness = 0.15f;
        public UpdateType UpdateType = UpdateType.LateUpdate;

        public Vector2 ScreenSizeInWorldCoordinates { get; private set; }

        /// <summary>
        /// Influence-weighted midpoint of the targets (with offsets), or the camera position when
        /// there are none.
        /// </summary>
        public Vector3 TargetsMidPoint
        {
            get
            {
                float x = 0f, y = 0f, weightH = 0f, weightV = 0f;
                foreach (CameraTarget target in CameraTargets)
                {
                    if (target.TargetTransform == null)
                        continue;
                    Vector3 position = target.TargetTransform.position;
                    x += (position.x + target.TargetOffset.x) * target.TargetInfluenceH;
                    y += (position.y + target.TargetOffset.y) * target.TargetInfluenceV;
                    weightH += target.TargetInfluenceH;
                    weightV += target.TargetInfluenceV;
                }

                Vector3 own = transform.position;
                return new Vector3(weightH > 0f ? x / weightH : own.x, weightV > 0f ? y / weightV : own.y, own.z);
            }
        }

        protected virtual void Awake()
        {
            Instance = this;
            if (GameCamera == null)
                GameCamera = GetComponent<Camera>();
            float height = GameCamera.orthographicSize * 2f;
            ScreenSizeInWorldCoordinates = new Vector2(height * GameCamera.aspect, height);
        }

        /// <summary>
        /// duration is ignored here, so the target counts at full influence at once. ProCamera2D
        /// instead blends the target's influence in over that time.
        /// </summary>
        public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1f,
            float targetInfluenceV = 1f, float duration = 0f, Vector2 targetOffset = default)
        {
            var target = new CameraTarget
            {
                TargetTransform = targetTransform,
                TargetInfluenceH = targetInfluenceH,
                TargetInfluenceV = targetInfluenceV,
                TargetOffset = targetOffset
            };
            CameraTargets.Add(target);
            return target;
        }

        public void RemoveAllCameraTargets(float duration = 0f) => CameraTargets.Clear();

        public CameraTarget GetCameraTarget(Transform targetTransform) =>
            CameraTargets.Find(x => x.TargetTransform == targetTransform);

        public void UseManualUpdateYieldAsFixed() => UpdateType = UpdateType.ManualUpdate;

        /// <summary>
        /// Empty in this stub, so manual updates move nothing. In ProCamera2D this call moves the
        /// camera when UpdateType is ManualUpdate.
        /// </summary>
        public void Move(float deltaTime)
        {
        }
    }

    /// <summary>
    /// Base of the camera extensions: finds the camera and converts between its horizontal and
    /// vertical axes (X and Y here) and world vectors.
    /// </summary>
    public abstract class BasePC2D : MonoBehaviour
    {
        public ProCamera2D ProCamera2D;

        protected virtual void Awake()
        {
            if (ProCamera2D == null)
                ProCamera2D = ProCamera2D.Instance;
        }

        protected float Vector3H(Vector3 vector) => vector.x;

        protected float Vector3V(Vector3 vector) => vector.y;

        protected Vector3 VectorHV(float h, float v) => new Vector3(h, v, 0f);
    }

    public class ProCamera2DCameraWindow : BasePC2D
    {
        public Rect CameraWindowRect = new Rect(0f, 0f, 0.3f, 0.3f);
    }

    public class MoveInColliderBoundaries
    {
        public Vector2 CameraSize { get; set; }

        public Vector3 Move(Vector3 deltaMovement) => deltaMovement;
    }

    public class ProCamera2DGeometryBoundaries : BasePC2D, IPositionDeltaChanger
    {
        public LayerMask BoundariesLayerMask;

        public MoveInColliderBoundaries MoveInColliderBoundaries = new MoveInColliderBoundaries();

        public int PDCOrder { get; set; }

        /// <summary>
        /// Returns the delta unchanged, so no collider ever stops the camera. ProCamera2D's
        /// geometry boundaries clip the movement against colliders in BoundariesLayerMask.
        /// </summary>
        public Vector3 AdjustDelta(float deltaTime, Vector3 originalDelta) => originalDelta;
    }

    public class ProCamera2DShake : BasePC2D
    {
        private static ProCamera2DShake _instance;

        public static bool Exists => _instance != null;

        public static ProCamera2DShake Instance
        {
            get
            {
                if (_instance == null)
                    _instance = FindObjectOfType<ProCamera2DShake>();
                return _instance;
            }
        }

        public string ConstantShakePreset { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            _instance = this;
        }

        /// <summary>
        /// Empty here, while ProCamera2D shakes the camera with the named preset.
        /// </summary>
        public void Shake(string presetName)
        {
        }

        public void ConstantShake(string presetName) => ConstantShakePreset = presetName;

        public void StopConstantShaking(float duration = 0.3f) => ConstantShakePreset = null;
    }

    public class ProCamera2DCinematics : BasePC2D
    {
        public bool IsPlaying { get; private set; }

        /// <summary>
        /// Only sets IsPlaying, and no camera moves. ProCamera2D plays the cinematic targets in
        /// turn.
        /// </summary>
        public void Play() => IsPlaying = true;

        public void Stop() => IsPlaying = false;
    }

    /// <summary>
    /// Base of the trigger zones. Entering and leaving are never detected here; TestTrigger only
    /// checks the zone against nothing.
    /// </summary>
    public abstract class BaseTrigger : BasePC2D
    {
        public void TestTrigger()
        {
        }

        protected virtual void EnteredTrigger()
        {
        }

        protected virtual void ExitedTrigger()
        {
        }
    }
}
