/*
 * Shows a red "no looting in combat" message above this object when the player presses attack over
 * its collider during a battle. Each frame, once the battle, input and cooldown checks pass, the
 * mouse position is converted through the UI camera into world space and raycast with a zero
 * direction to collect the colliders under the cursor. The message appears only when this object's
 * collider is among them and no hit object is on layer 9, and showing it restarts the shared
 * cooldown.
 */
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.View.Controllers.MainCamera;
using Infrastructure.InputService;
using UnityEngine;
using View.SceneText;
using Zenject;

namespace CodeBase.View.Controllers.Loot
{
    public class LootMessageInBattle : MonoBehaviour
    {
        /// <summary>
        /// A fixed buffer for non-allocating raycasts: no more than 16 colliders under the cursor
        /// are considered.
        /// </summary>
        private readonly RaycastHit2D[] _hits = new RaycastHit2D[16];
        private Collider2D _collider2D;
        private CameraController _cameraController;
        private InputService _inputService;
        private LootMessageTimer _lootMessageTimer;
        private SceneTextMaker _sceneTextMaker;

        [Inject]
        public void Construct(CameraController cameraController, InputService inputService,
            LootMessageTimer lootMessageTimer, SceneTextMaker sceneTextMaker)
        {
            _cameraController = cameraController;
            _inputService = inputService;
            _lootMessageTimer = lootMessageTimer;
            _sceneTextMaker = sceneTextMaker;
        }

        private void Awake() =>
            _collider2D = GetComponent<Collider2D>();

        public void Update()
        {
            if (!Game.Battle.HasBegan || !_inputService.GetAttackButton || !_lootMessageTimer.CanShowMassage)
                return;

            // A zero direction makes the cast a point test at the cursor position.
            int count = Physics2D.RaycastNonAlloc(
                _cameraController.UICamera.ScreenToWorldPoint(_inputService.MousePosition), Vector2.zero, _hits);

            if (_hits.Take(count).Any(x => x.collider == _collider2D))
                if (_hits.Take(count).All(x => x.transform == null || x.transform.gameObject.layer != 9))
                {
                    _sceneTextMaker.ObjectMessage("SceneMessag/NoLootingWhileInCombat".LocalizeOrWarnAndUseTerm(),
                        Color.red,
                        transform.position);
                    _lootMessageTimer.ShowedMassage();
                }
        }
    }
}
