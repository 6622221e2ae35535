/*
 * The base behaviour for clickable loot drawn on a world-space Canvas. Pointer enter and exit set
 * a per-instance hover flag and a static HasPointerOver flag shared by all containers. Update
 * turns off raycasting during combat and picks between the input-driven highlight outline and the
 * hover outline. A click is ignored during a dialog, a battle or after death; otherwise it goes to
 * the virtual ProcessClick for subclasses to handle. PositionOnGround finds a Floor collider near
 * a point and aligns the Bottom transform with the floor's loot line. It also chooses the sorting
 * layer in front of or behind the hero.
 */
using System;
using Infrastructure.InputService;
using Sound;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Assets.CodeBase.StaticData;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.MainCamera;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;
using View.Components;
using View.Controllers.Locations;
using View.Controllers.Loot;
using View.SceneText;
using View.TechArt;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Loot
{
    public class LootContainerController : ControllerBase, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        /// <summary>
        /// IsPlayerTooFar compares with &gt;=, so a distance of exactly this value already counts
        /// as too far.
        /// </summary>
        public float ActiveDistanceToPlayer = 2;

        public UIImageSpriteFx ImageFx;
        /// <summary>
        /// This flag is static, so it is shared by all containers. The last enter, exit, disable or
        /// combat check decides its value.
        /// </summary>
        public static bool HasPointerOver;
        
        public Canvas Canvas;
        public GraphicRaycaster GraphicRaycaster;

        /// <summary>
        /// Sorting layer ids. SetSortingLayer applies one of them to the Canvas, depending on
        /// whether loot sits in front of the hero or behind it.
        /// </summary>
        [SortingLayer]
        public int BehindHeroLayer;
        [SortingLayer]
        [FormerlySerializedAs("AboveHeroLayer")]
        public int BeforeHeroLayer;

        /// <summary>
        /// The reference point that PositionOnGround aligns with the floor's loot line.
        /// </summary>
        public Transform Bottom;

        public bool CheckRangeToPlayer;

        /// <summary>
        /// Null until Set is called. Subclasses read contents through it.
        /// </summary>
        protected LootContainer LootContainer;
        private int _floorLayerMask;
        private CameraController _cameras;
        private int _sortingLayerIdAfterBattle;
        protected global::CodeBase.View.Controllers.Hero.HeroController Hero;
        
        protected MaterialOutline MaterialOutline;
        protected ImageHighLighter ImageHighLighter;
        
        private global::Infrastructure.InputService.InputService _inputService;
        
        private bool _pointerOver;
        private string _sortingLayerName;

        [SerializeField]
        private ForegroundOutline _outline;

        [SerializeField]
        private HighlightSettings _highlightSettings = new HighlightSettings();

        [Inject]
        private void Construct(
            CameraController cameras,
            Battle battle,
            global::CodeBase.View.Controllers.Hero.HeroController hero,
            global::Infrastructure.InputService.InputService inputService,
            ForegroundOutline outline)
        {
            Hero = hero;
            _cameras = cameras;
            // Construct uses Canvas directly, so Canvas must already be assigned on the prefab
            // when injection runs.
            Canvas.worldCamera = _cameras.Camera.GameCamera;
            _floorLayerMask = LayerMask.GetMask("Floor");
            _inputService = inputService;
            // The injected outline replaces whatever was assigned to the serialized field.
            _outline = outline;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            // The material is copied per instance, so outline changes affect only this container's
            // image and not the shared material.
            ImageFx.Image.material = new Material(ImageFx.Image.material);
            MaterialOutline = new MaterialOutline(ImageFx.Image.material);
            ImageHighLighter = new ImageHighLighter(ImageFx.Image);

            _sortingLayerName = Canvas.sortingLayerName;
        }

        public override void Update()
        {
            CheckCombat();
            CheckHighlightLoot();
        }

        private void CheckHighlightLoot()
        {
            // While the highlight input is held, the foreground outline is used and the material
            // outline is left as it was. Otherwise the hover outline is applied.
            if (_inputService.HighlightLoot && Canvas.isActiveAndEnabled)
            {
                _outline.SetOutline(ImageFx.Image,
                    _highlightSettings.HighlightOutlineColor,
                    _highlightSettings.HighlightOutlineSize);
            }
            else
            {
                HighlightOutline();
            }
        }

        private void CheckCombat()
        {
            // Any active enemy disables the raycaster, so hover and clicks stop. The shared flag
            // is cleared, but the per-instance _pointerOver is not.
            bool inCombat = Game.EnemyPack.ActivePack.Count > 0;
            GraphicRaycaster.enabled = !inCombat;

            if (inCombat)
                HasPointerOver = false;
        }

        private void HighlightOutline()
        {
            if (_highlightSettings.HoverOutline && _pointerOver)
                MaterialOutline.Enable(_highlightSettings.HoverOutlineColor, _highlightSettings.HoverOutlineSize);
            else
                MaterialOutline.Disable();
        }

        public virtual void Set(LootContainer lootContainer) =>
            LootContainer = lootContainer;

        public void PositionOnGround(Vector2 pos, bool autoLayer = true, bool beforeHero = false)
        {
            // Looks for a Floor-layer collider within a radius of 7 of the point. If none is
            // found, it logs an error and leaves the position unchanged.
            Collider2D floorCollider = Physics2D.OverlapCircle(pos, 7f, _floorLayerMask);

            if (!floorCollider)
            {
                Debug.LogError("No floor found.", this);
                return;
            }

            Floor floor = floorCollider.GetComponent<Floor>();

            // The container is first moved to the point so Bottom is measured from there. It
            // counts as in front of the hero when Bottom lies below floor.HeroY. For example,
            // HeroY 3 and Bottom 2.5 give 0.5 > 0, which places it in front.
            if (autoLayer)
            {
                transform.position = pos.AddZ(-1);
                beforeHero = floor.HeroY - Bottom.position.y > 0;
            }

            PositionOnGround(pos.x, floor, beforeHero);
        }

        private void PositionOnGround(float x, Floor floor, bool beforeHero)
        {
            // Keeps the offset between the pivot and Bottom, so Bottom lands on the loot line. For
            // example, pivot 1.2 and Bottom 0.7 give delta 0.5, and a loot line of 3 puts the
            // pivot at 3.5.
            float delta = transform.position.y - Bottom.position.y;

            transform.position = new Vector3(
                x,
                floor.GetLootY(beforeHero) + delta,
                -1f);

            SetSortingLayer(beforeHero ? BeforeHeroLayer : BehindHeroLayer);
        }

        private static void DrawDebug(Vector2 worldPos, float radius, float seconds)
        {
            Debug.DrawRay(worldPos, radius * Vector3.up, Color.red, seconds);
            Debug.DrawRay(worldPos, radius * Vector3.down, Color.red, seconds);
            Debug.DrawRay(worldPos, radius * Vector3.left, Color.red, seconds);
            Debug.DrawRay(worldPos, radius * Vector3.right, Color.red, seconds);
        }

        private void SetSortingLayer(int sortingLayerId) =>
            Canvas.sortingLayerID = sortingLayerId;

        public void OnPointerEnter(PointerEventData eventData)
        {
            HasPointerOver = true;
            _pointerOver = true;
            ImageHighLighter.Enable();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            HasPointerOver = false;
            _pointerOver = false;
            ImageHighLighter.Disable();
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();

            // Clears the hover state when the container is disabled while hovered, so the shared
            // flag is not left set.
            if (_pointerOver)
            {
                _pointerOver = false;
                HasPointerOver = false;
            }
        }

        /// <summary>
        /// Clicks are ignored while a dialog is open, after a battle has begun, or when the player
        /// is dead.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (Game.HasActiveDialog || Game.Battle.HasBegan || Player.IsDead)
                return;

            ProcessClick();
        }

        /// <summary>
        /// A hook for subclasses. The base class does nothing on click.
        /// </summary>
        protected virtual void ProcessClick()
        {
        }

        protected bool IsPlayerTooFar() =>
            transform.position.XDistanceTo(Hero.WorldPosition) >= ActiveDistanceToPlayer;

        /// <summary>
        /// The hover values apply only when HoverOutline is true. The highlight values are used
        /// while the loot-highlight input is active.
        /// </summary>
        [Serializable]
        private class HighlightSettings
        {
            public bool HoverOutline;
            public Color HoverOutlineColor = Color.white;
            public float HoverOutlineSize = 1f;

            [Tooltip("Outline when user hold alt(by default)")]
            public Color HighlightOutlineColor = new Color32(113, 111, 88, 255);
            public float HighlightOutlineSize = 1f;
        }
    }
}
