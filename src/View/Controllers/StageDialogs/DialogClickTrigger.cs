/*
 * Starts a stage dialog when the player clicks this world-space canvas, unless a dialog is
 * running, a battle has begun or the player is dead. Play is deferred by one frame after the
 * click. In the editor it outlines each direct RectTransform child and links it to its dialog, or
 * crosses it out in red when no dialog is assigned.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.CodeBase.View.Controllers.StageDialogs;
using CodeBase.Common;
using UnityEngine;
using UnityEngine.EventSystems;

namespace View.Controllers.StageDialogs
{
    [RequireComponent(typeof(Canvas))]
    public class DialogClickTrigger : ControllerBase, IPointerClickHandler
    {
        public StageDialogController DialogController;
        
        protected override void OnAwake()
        {
            base.OnAwake();
            
            if (DialogController == null)
                Debug.LogError($"{name} has empty DialogContr oller");
        }
        
        [Zenject.Inject]
        private void Inject(CameraController cameraController) =>
            GetComponent<Canvas>().worldCamera = cameraController.UICamera;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (Game.HasActiveDialog || Game.Battle.HasBegan || Player.IsDead)
                return;
            
            SkipClickFrameAndPlay();
        }

        private void SkipClickFrameAndPlay()
        {
            // Runs Play on the following frame instead of inside the click handler.
            Common.Delay.OneFrame(() => DialogController.Play());
        }

        private void OnDrawGizmos()
        {
            void DrawRect(RectTransform rectTransform)
            {
                Vector3[] worldCorners = new Vector3[4];
                Gizmos.color = new Color(0.1f, 0.9f, 0.5f);
                rectTransform.GetWorldCorners(worldCorners);
                Gizmos.DrawLine(worldCorners[0], worldCorners[1]);
                Gizmos.DrawLine(worldCorners[1], worldCorners[2]);
                Gizmos.DrawLine(worldCorners[2], worldCorners[3]);
                Gizmos.DrawLine(worldCorners[3], worldCorners[0]);

                if (DialogController == null)
                {
                    Gizmos.color = new Color(1f, 0.02f, 0.1f);
                    Gizmos.DrawLine(worldCorners[0], worldCorners[2]);
                    Gizmos.DrawLine(worldCorners[1], worldCorners[3]);
                    return;
                }

                var dialogPosition = DialogController.transform.position;
                // GetWorldCorners orders corners bottom-left, top-left, top-right, bottom-right,
                // so corners 3 and 0 give the midpoint of the bottom edge, which is joined to the
                // dialog's position.
                Gizmos.DrawLine(Vector3.Lerp(worldCorners[3], worldCorners[0], 0.5f), dialogPosition);
            }
            
            Gizmos.color = new Color(0.1f, 0.9f, 0.5f);
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i) is RectTransform rectTransform)
                {
                    DrawRect(rectTransform);
                }
            }
        }
    }
}
