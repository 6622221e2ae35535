/*
 * Shows a shield that follows the cursor while the offhand holding skill is held, and backs it
 * with a hit-catcher entity. It subscribes to the skill's state and low-stamina events and to gear
 * slot changes. On BeginHold it takes a pooled view, creates a hit catcher at the cursor,
 * registers the view's collider against that entity and requests a parry window. On any other
 * state it destroys the entity and lets go of the view; the view returns itself to the pool once
 * its animation ends. Update moves the view and entity to the cursor each frame. FixedUpdate
 * samples positions for MoveDirection, and LateUpdate scales the view with UI camera zoom.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.Entitas;
using CodeBase.View.Controllers.Hero;
using Common;
using Gameplay.GamePhysics;
using System.Collections.Generic;
using Zenject;

namespace View.Controllers.HoldingSkills {
    using Assets.CodeBase.StaticData.Dialogs;
    using Assets.CodeBase.View.Controllers.MainCamera;
    using Gameplay.Components;
    using UnityEngine;
    using Sprite = UnityEngine.Sprite;
    using Cursor = Assets.CodeBase.View.UI.Cursor;

    public class CursorShield : ControllerBase {
        /// <summary>
        /// Upper bound of the zoom factor in StickSizeToUI; at 1, the view is never enlarged.
        /// </summary>
        [SerializeField] [Range(1, 5)] public float MaxCameraZoomScaleFactor = 1f;
        public CursorShieldView ViewPref;

        private GearController _gear;
        private ICollisionRegistry _collisionRegistry;
        private HeroController _hero;
        private CameraController _cameras;

        /// <summary>
        /// Samples of the view position taken each FixedUpdate; MoveDirection compares the current
        /// position with the oldest sample.
        /// </summary>
        private RingBuffer<Vector2> _positions;
        private CursorShieldView _activeView;
        private ObjectPool<CursorShieldView> _viewsPool;
        private Sprite _shieldSprite;
        /// <summary>
        /// Kept so that views taken later from the pool start with the current fast flag.
        /// </summary>
        private bool _fast;
        private GameEntity _shieldEntity;
        private GameEntity _delayedRemove;
        private bool _holding;
        private Vector3 _position;
        private Cursor _cursor;
        /// <summary>
        /// Captures the exact skill instance that was subscribed, so unsubscribing still reaches it
        /// after the offhand item has changed.
        /// </summary>
        private System.Action _unsubscribeHoldingSkill;

        public bool Holding => _holding;
        public Vector3 ShieldPosition => _position;

        public Vector2 MoveDirection {
            get {
                // Current position minus the oldest sample. With an oldest sample of (1,1) and a
                // view at (1.5,2), the result is (0.5,1).
                if (_positions.Count > 0 && _activeView != null)
                    return (Vector2)_activeView.transform.position - _positions.PeekOldest();

                return Vector2.zero;
            }
        }

        [Inject]
        private void Construct(
            GearController gear,
            HeroController hero,
            CameraController cameras,
            ICollisionRegistry collisionRegistry,
            Cursor cursor
        ) {
            _collisionRegistry = collisionRegistry;
            _gear = gear;
            _hero = hero;
            _cameras = cameras;
            _cursor = cursor;
        }

        protected override void OnAwake() {
            base.OnAwake();
            // Registers this instance in a static slot on Game for other code to reach.
            Game.CursorShield = this;
            _positions = new RingBuffer<Vector2>(4, true);
            _viewsPool = new ObjectPool<CursorShieldView>(
                () => PoolFactory.InitFromPrefab(ViewPref, transform),
                5,
                transform
            );
        }

        protected override void OnStart() {
            base.OnStart();
            _gear.SlotItemChanged += SlotItemChanged;
            SubscribeHoldingSkill();
            transform.SetUnityZAndScale();
        }

        public override void CleanUp() {
            base.CleanUp();
            DestroyShieldEntity();
            // Both unsubscriptions run only while the offhand still has a holding skill.
            if (_gear.Offhand?.HoldingSkill != null) {
                UnsubscribeHoldingSkill();
                _gear.SlotItemChanged -= SlotItemChanged;
            }
        }

        private void SubscribeHoldingSkill() {
            // Requires a non-null Offhand with a HoldingSkill, or this line throws.
            var skill = _gear.Offhand.HoldingSkill;
            skill.StateChanged += HoldingSkillStateChanged;
            skill.OnLowStaminaSkillUsed += CreateLowStaminaParry;
            _unsubscribeHoldingSkill = () => {
                skill.StateChanged -= HoldingSkillStateChanged;
                skill.OnLowStaminaSkillUsed -= CreateLowStaminaParry;
            };
        }

        private void UnsubscribeHoldingSkill() {
            _unsubscribeHoldingSkill?.Invoke();
            _unsubscribeHoldingSkill = null;
        }

        public override void Update() {
            base.Update();

            if (!_activeView)
                return;

            _position = CursorWorldPosition();
            _activeView.transform.position = _position;
            // The entity exists only while holding or after a low-stamina parry, hence the
            // null-conditional.
            _shieldEntity?.ReplaceWorldPosition(_position);
        }

        private void SlotItemChanged(SlotItemChangedArgs args) {
            // Only an offhand change refreshes the sprite, but any slot change destroys the entity
            // and resubscribes to whatever skill the offhand now has.
            if (args.SlotTypeId == GearSlotTypeId.Offhand)
                ChangeSprite(_gear.Offhand);

            DestroyShieldEntity();
            UnsubscribeHoldingSkill();
            SubscribeHoldingSkill();
        }

        private void LateUpdate() => StickSizeToUI();

        private void StickSizeToUI() {
            if (_activeView == null) return;

            var orthoSizeOfUICamera = _cameras.UICamera.orthographicSize;
            var defaultOrthographicSize = _cameras.DefaultOrthographicSize;
            // UI camera size divided by the default size, clamped to [1,
            // MaxCameraZoomScaleFactor]. With 7.5 over 5 and a maximum of 2, the factor is 1.5;
            // with a maximum of 1, it is 1. The factor multiplies the view's current local scale.
            var factor = Mathf.Clamp(orthoSizeOfUICamera / defaultOrthographicSize, 1f, MaxCameraZoomScaleFactor);
            _activeView.transform.localScale *= factor;
        }

        private Vector3 CursorWorldPosition() {
            var cursor = _cursor.CustomCursorData.ScreenPosition;
            // Screen point with z 1, so the world point lies one unit from the game camera along
            // its view axis.
            var cameraPoint = new Vector3(cursor.x, cursor.y, 1f);
            return _cameras.Camera.GameCamera.ScreenToWorldPoint(cameraPoint);
        }

        /// <summary>
        /// Sampling on the physics step makes the direction window a fixed number of fixed steps
        /// rather than frames.
        /// </summary>
        private void FixedUpdate() => UpdateMoveDirection();

        public void PlayBlocked() {
            if (_activeView)
                _activeView.SetBlocked();
        }

        public void SetFast(bool fast) {
            if (this.Destroyed())
                return;

            _fast = fast;
            if (_activeView)
                _activeView.SetFast(fast);
        }

        /// <summary>
        /// Called by CursorShieldView once its animator has returned to the None state.
        /// </summary>
        public void ReturnView(CursorShieldView view) => _viewsPool.Put(view);

        public void ResetDirectionTracking() => _positions.Clear();

        public void SetColor(Color color) {
            if (_activeView != null)
                _activeView.Sprite.color = color;
        }

        public Color GetColor() => _activeView != null ? _activeView.Sprite.color : Color.white;

        private CursorShieldView GetUnusedView() {
            var view = _viewsPool.Get();
            // The collider gets the pixel radius divided by 100 (150 px gives 1.5), while the
            // hit-catcher entity keeps the pixel value.
            view.SetRadius(_gear.Offhand.ShieldRadiusPx / 100f);
            view.Controller = this;
            if (_shieldSprite)
                view.Sprite.sprite = _shieldSprite;
            view.SetFast(_fast);
            return view;
        }

        private void UpdateMoveDirection() {
            if (_activeView != null)
                _positions.Put(_activeView.transform.position);
        }

        private void ChangeSprite(Assets.CodeBase.Gameplay.Mechanics.Items.Item offhand) => _shieldSprite = offhand.Graphics.StaticDollSprite;

        /// <summary>
        /// Creates a separate request entity that links to the shield entity's id and carries the
        /// start-parry flag.
        /// </summary>
        private void ActivateParryWindow(int shieldEntityId) =>
            CreateEntity.Empty().AddEntityLink(shieldEntityId).isStartParryRequest = true;

        private void HoldingSkillStateChanged(HoldingSkillState state) {
            if (this.Destroyed())
                return;

            _holding = state == HoldingSkillState.BeginHold;

            // Clears the position history on every state change, so MoveDirection never mixes
            // samples from an earlier hold.
            ResetDirectionTracking();

            switch (state) {
                case HoldingSkillState.BeginHold:
                    _activeView = GetUnusedView();
                    _activeView.SetHeld(true);
                    CreateShieldEntity();
                    // CreateShieldEntity does nothing if an entity already exists, so the parry
                    // request then targets that existing entity.
                    ActivateParryWindow(_shieldEntity.Id);
                    break;
                case HoldingSkillState.EndHold:
                    DestroyShieldEntity();
                    // Assumes that a view was taken on the preceding BeginHold.
                    _activeView.SetHeld(false);
                    _activeView = null;
                    break;
                default:
                    DestroyShieldEntity();
                    // For every other state, the damage-blocked flag is cleared as well, and the
                    // view is touched only if one is active.
                    if (_activeView) {
                        _activeView.SetDamageBlocked(false);
                        _activeView.SetHeld(false);
                        _activeView = null;
                    }

                    break;
            }
        }

        private void CreateShieldEntity() {
            // Does nothing if an entity already exists or no view is active.
            if (_shieldEntity != null || _activeView == null)
                return;

            CreateHitCatcherEntity();


            var colliderId = _activeView.ColliderId;
            // Adds a second destroy handler that unregisters the collider id captured at creation,
            // even if the active view changes later.
            _shieldEntity.OnDestroyEntity += e => {
                _collisionRegistry.Unregister(colliderId);
                _shieldEntity = null;
            };
            _collisionRegistry.Register(_activeView.ColliderId, _shieldEntity.Id);
        }

        /// <summary>
        /// Runs on the skill's low-stamina event. It creates a hit catcher at the cursor without
        /// any view or collider registration, then requests a parry on it.
        /// </summary>
        public void CreateLowStaminaParry() {
            CreateHitCatcherEntity();
            ActivateParryWindow(_shieldEntity.Id);
        }

        private void CreateHitCatcherEntity() {
            // Destroys any previous entity first, so at most one hit catcher is tracked at a time.
            _shieldEntity.SafeDestroy();
            _shieldEntity = CreateEntity.Empty()
                .WithNewId()
                .AddProducer(_hero.Affectable)
                .AddRadius(_gear.Offhand.ShieldRadiusPx)
                .AddContacts(new HashSet<int>())
                .ReplaceWorldPosition(CursorWorldPosition())
                .With(x => x.isHitCatcher = true);
            _shieldEntity.OnDestroyEntity += e => _shieldEntity = null;
        }

        private void DestroyShieldEntity() {
            // Unregisters the collider of the current view, which may differ from the collider
            // that was registered at creation.
            if (_activeView != null)
                _collisionRegistry.Unregister(_activeView.ColliderId);

            _shieldEntity.SafeDestroy();
            _shieldEntity = null;
        }
    }
}
