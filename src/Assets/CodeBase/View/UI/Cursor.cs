/*
 * Drives the mouse cursor each frame. Update resets a native-cursor data object and a
 * custom-sprite data object to defaults. The ordered processors then change them until one returns
 * true, and every registered post-processor adjusts them after that. The result is applied to
 * UnityEngine.Cursor and to the sprite sub-object. The static members go through _self, the last
 * instance set in Awake or Construct, so an instance must exist first. The class also creates and
 * retains an Entitas entity carrying the cursor, whose flag Hide and Show toggle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.Entitas;
using CodeBase.Gameplay.BehaviourModules.Objects.Traps.SnotTrap;
using Gameplay.Components;
using Infrastructure.InputService;
using UnityEngine;
using View.UI.Cursor;
using View.UI.Cursor.Processors;
using Zenject;

namespace Assets.CodeBase.View.UI
{
    public class Cursor : ControllerBase, ICursor
    {
        public Texture2D DefaultCursor;

        public GameObject CursorSub;
        public SpriteRenderer SpriteRenderer;

        public CombatCursorProcessor CombatProcessor;

        /// <summary>
        /// Kept sorted by _compare, and Process walks it in that order, so an earlier processor can
        /// stop later ones.
        /// </summary>
        private List<ICursorProcessor> _processors = new List<ICursorProcessor>();
        /// <summary>
        /// Because this is a HashSet, registering the same post-processor twice has no extra
        /// effect, and the order in which post-processors run does not follow registration.
        /// </summary>
        private HashSet<ICursorPostProcessor> _postProcessors = new HashSet<ICursorPostProcessor>();

        public readonly NativeCursorData NativeCursorData = new NativeCursorData();
        public readonly CustomCursorData CustomCursorData = new CustomCursorData();

        private static Vector3 _pos;
        private static bool _charging = false;
        private static bool _showCustom = false;

        /// <summary>
        /// Every static member reads through this field.
        /// </summary>
        private static Cursor _self;
        private GameEntity _entity;
        private Camera _camera;
        private InputService _inputService;
        private CursorProcessorCompare _compare = new CursorProcessorCompare();

        public Vector3 WorldPosition => CursorSub.transform.position;

        /// <summary>
        /// While the custom sprite is visible, its screen position, which processors may have
        /// moved, is reported instead of the raw mouse position.
        /// </summary>
        public Vector2 ScreenPosition => CustomCursorData.Visibility
            ? CustomCursorData.ScreenPosition.XY()
            : _inputService.MousePosition;


        public static Vector2 CursorPosition => _self.ScreenPosition;
        public static Vector2 CursorWorldPosition => _self.WorldPosition;
        public SpriteRenderer Renderer => SpriteRenderer;
        public static Transform Transform => _self.Renderer.transform;

        public static bool CursorIsTrapped => _self.IsTrapped;

        /// <summary>
        /// True when any processor in the list is a CursorTrap whose IsActive is true;
        /// post-processors are not checked.
        /// </summary>
        public bool IsTrapped => _processors.Exists(x => x is CursorTrap { IsActive: true });

        [Inject]
        private void Construct(Cursor cursor, CameraController cameras, InputService inputService)
        {
            // _self is overwritten with the injected Cursor, which may differ from this instance
            // set in Awake.
            _self = cursor;

            _camera = cameras.UICamera;
            _inputService = inputService;
        }

        public static void ShowAttack()
        {
            _self.CombatProcessor.OnAttack();
        }

        public static void ChargeStrong()
        {
            _self.CombatProcessor.OnChargeStarted();
        }

        public static void DiscardCharge()
        {
            _self.CombatProcessor.ReleaseCharge();
        }

        public void ShowEnchant(Mechanics.Element element)
        {
            CombatProcessor.EnableEnchant(element);
        }

        public void HideEnchant()
        {
            CombatProcessor.DisableEnchant();
        }

        public void ShowNextHitModifier()
        {
            CombatProcessor.EnableNextHitModifier();
        }

        public void HideNextHitModifier()
        {
            CombatProcessor.DisableNextHitModifier();
        }

        public void SetReversalCharge(bool visible)
        {
            CombatProcessor.SetReversalChargeVisible(visible);
        }

        public void PlayChargeHint()
        {
            CombatProcessor.PlayChargeHint();
        }

        public void PlayTimingHint()
        {
            CombatProcessor.PlayTimingHint();
        }

        public void CancelTimingHint()
        {
            CombatProcessor.CancelTimingHint();
        }

        protected override void OnAwake()
        {
            base.OnAwake();

            _self = this;
            // The sprite starts at scale (2, 2, 1); on frames where the custom sprite is visible,
            // SetDataToCursor overwrites the scale with CustomCursorData.Scale.
            _self.SpriteRenderer.transform.localScale = new Vector3(2, 2, 1);
            SetNativeCursorTexture(DefaultCursor, Vector2.zero);

            // Retain with this object as the owner is paired with Release in OnDestroying.
            _entity = CreateEntity.Empty()
                .AddCursor(this);

            _entity.Retain(this);

            // Outside the editor, the system cursor is confined to the game window.
            if (Application.isEditor == false)
                UnityEngine.Cursor.lockState = CursorLockMode.Confined;

            // Replaces the list with the child processors found now and sorts them, so anything
            // registered before Awake is dropped.
            _processors = GetComponentsInChildren<ICursorProcessor>().ToList();
            _processors.Sort(_compare);
            HideEnchant();
        }

        private void SetNativeCursorTexture(Texture2D cursorTexture, Vector2 hotspot)
        {
            UnityEngine.Cursor.SetCursor(cursorTexture, hotspot, CursorMode.Auto);
        }

        protected override void OnDestroying()
        {
            // When IsSafeEnabled reports false for the entity, nothing is released or destroyed.
            if (_entity.IsSafeEnabled() == false)
                return;

            _entity.Release(this);
            _entity.SafeDestroy();
            _entity = null;
        }

        public override void Update()
        {
            // The raw mouse position is read once and passed to both the default reset and
            // post-processing, so post-processors still see it even after processors move the
            // custom position.
            Vector3 cursorScreenPosition = _inputService.MousePosition;

            SetDataToDefault(cursorScreenPosition);
            Process();
            PostProcess(cursorScreenPosition);
            SetDataToCursor();
        }

        private void SetDataToDefault(Vector3 cursorScreenPosition)
        {
            NativeCursorData.Visibility = true;
            NativeCursorData.Texture = DefaultCursor;
            NativeCursorData.Hotspot = Vector2.zero;

            CustomCursorData.Visibility = false;
            CustomCursorData.Scale = Vector3.one;
            CustomCursorData.Sprite = null;
            CustomCursorData.ScreenPosition = cursorScreenPosition;
        }

        private void Process()
        {
            // Stops at the first processor that returns true. For example, with three processors
            // where the second returns true, the third does not run that frame.
            for (int i = 0; i < _processors.Count; i++)
            {
                if (_processors[i].Process(NativeCursorData, CustomCursorData))
                    break;
            }
        }

        private void PostProcess(Vector3 cursorScreenPosition)
        {
            foreach (var postProcessor in _postProcessors)
            {
                postProcessor.PostProcess(NativeCursorData, CustomCursorData, cursorScreenPosition);
            }
        }

        private void SetDataToCursor()
        {
            // The texture is set only while the native cursor is visible; a hidden cursor keeps
            // its previous texture.
            UnityEngine.Cursor.visible = NativeCursorData.Visibility;

            if (NativeCursorData.Visibility)
                SetNativeCursorTexture(NativeCursorData.Texture, NativeCursorData.Hotspot);

            if (CustomCursorData.Visibility)
            {
                // The custom screen position goes through the UI camera into world space, then
                // through Z(10f), before the sub-object is placed there.
                CursorSub.transform.position = _camera.ScreenToWorldPoint(CustomCursorData.ScreenPosition).Z(10f);
                SpriteRenderer.sprite = CustomCursorData.Sprite;
                SpriteRenderer.transform.localScale = CustomCursorData.Scale;

                SetEnchantsVisibility(CustomCursorData.EnchantVisibility);
                SetNextHitModifierVisibility(CustomCursorData.EnchantVisibility);
                SetReversalChargeVisibility(CustomCursorData.EnchantVisibility);
            }
            else
                HideCustomSprite();
        }

        public void Hide()
        {
            // Only the entity flag changes; NativeCursorData and CustomCursorData are not touched
            // here.
            _entity.isCombatCursorHidden = true;
        }

        public void Show()
        {
            _entity.isCombatCursorHidden = false;
        }

        private void HideCustomSprite()
        {
            // The sub-object is not deactivated; it is moved to (9999, 9999, 10) and stays active.
            _self.CursorSub.transform.position = new Vector3(9999, 9999, 10);
        }

        private void SetEnchantsVisibility(bool visible)
        {
            // Only alpha changes, set to 1 or 0 through Alpha on each renderer's material color.
            // Reading .material gives each renderer its own material instance.
            CombatProcessor.EnchantRenderers.ForEach(x => x.material.color =
                x.material.color.Alpha(visible ? 1 : 0));
        }

        private void SetNextHitModifierVisibility(bool visible)
        {
            Material material = CombatProcessor.NextHitModifierRenderer.material;
            material.color = material.color.Alpha(visible ? 1 : 0);
        }

        private void SetReversalChargeVisibility(bool visible)
        {
            Material material = CombatProcessor.ReversalChargeRenderer.material;
            material.color = material.color.Alpha(visible ? 1 : 0);
        }


        public void RegisterProcessor(ICursorProcessor processor)
        {
            InsertIntoCorrectPlace(processor);
        }

        private void InsertIntoCorrectPlace(ICursorProcessor processor)
        {
            // When no equal element exists, BinarySearch returns the bitwise complement of the
            // insertion index, and ~ turns it back; for example, -3 becomes 2. If an equally
            // ranked processor is found, its index is used and the new processor goes just before
            // it.
            int idx = _processors.BinarySearch(processor, _compare);
            if (idx < 0)
            {
                idx = ~idx;
            }

            _processors.Insert(idx, processor);
        }

        public void UnregisterProcessor(ICursorProcessor processor)
        {
            // Removes only the first matching entry.
            _processors.Remove(processor);
        }

        public void RegisterPostProcessor(ICursorPostProcessor postProcessor)
        {
            _postProcessors.Add(postProcessor);
        }

        public void UnRegisterPostProcessor(ICursorPostProcessor postProcessor)
        {
            _postProcessors.Remove(postProcessor);
        }
    }
}
