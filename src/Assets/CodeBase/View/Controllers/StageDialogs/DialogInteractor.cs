/*
 * Lets the player start a stage dialog by clicking its UI area. A click is ignored under some
 * game-wide conditions; otherwise the dialog controller's Play runs one frame later. The
 * controller is assigned in the inspector or found among the parents on awake. The image,
 * raycaster and canvas come from the inspector or from SetComponents, and enabling or disabling
 * this component switches them on or off. Each frame the raycaster is turned off while loot
 * highlighting is on.
 */
using Assets.CodeBase.View.Components.Animation;
using Infrastructure.InputService;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Zenject;
using static Assets.CodeBase.Common.Game;

namespace Assets.CodeBase.View.Controllers.StageDialogs
{
    public class DialogInteractor : ControllerBase, IPointerClickHandler
    {
        [FormerlySerializedAs("_dialogController")] public StageDialogController DialogController;
        [SerializeField] private Image _raycastTarget;
        [SerializeField] private GraphicRaycaster _graphicRaycaster;
        [SerializeField] private Canvas _canvas;

        private IBlackout _blackout;
        private InputService _inputService;

        public Image RaycastTarget => _raycastTarget;
        public GraphicRaycaster GraphicRaycaster => _graphicRaycaster;
        public Canvas Canvas => _canvas;

        [Inject]
        private void Construct(IBlackout blackout, InputService inputService)
        {
            _inputService = inputService;
            _blackout = blackout;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            
            // An inspector-assigned controller is kept; the parents are searched only when none
            // was set.
            if (!DialogController)
                DialogController = GetComponentInParent<StageDialogController>();
        }

        protected override void OnStart()
        {
            base.OnStart();

            if (_canvas == null)
            {
                Debug.LogError(name + " has empty Canvas", this);
                return;
            }
            
            // The UI camera is assigned only when no camera is set, so one chosen in the scene
            // stays.
            if (_canvas.worldCamera == null)
                _canvas.worldCamera = Common.Game.Camera.UICamera;
        }

        public override void Update()
        {
            base.Update();
            // This runs every frame, so dialog clicks are not caught while loot is highlighted.
            GraphicRaycaster.enabled = !_inputService.HighlightLoot;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // The click is ignored while another dialog runs, a battle has begun, the player is
            // dead or a blackout is active.
            if (HasActiveDialog || Assets.CodeBase.Common.Game.Battle.HasBegan || Player.IsDead || _blackout.BlackoutActive)
                return;
            
            SkipClickFrameAndPlay();
        }

        /// <summary>
        /// OnEnabled, OnDisabled and Update use these components, so they must be set before those
        /// run.
        /// </summary>
        public void SetComponents(Image raycastTarget, GraphicRaycaster graphicRaycaster, Canvas canvas)
        {
            _raycastTarget = raycastTarget;
            _graphicRaycaster = graphicRaycaster;
            _canvas = canvas;
        }

        /// <summary>
        /// Play runs one frame after the click rather than inside the pointer event.
        /// </summary>
        private void SkipClickFrameAndPlay() =>
            global::Common.Delay.OneFrame(() => DialogController.Play());
        
        protected override void OnEnabled()
        {
            base.OnEnabled();
            _raycastTarget.gameObject.SetActive(true);
            _graphicRaycaster.enabled = true;
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();
            _raycastTarget.gameObject.SetActive(false);
            _graphicRaycaster.enabled = false;
        }
    }
}
