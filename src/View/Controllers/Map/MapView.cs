/*
 * Map screen that builds room views through MapBuilder and keeps the player marker and scroll
 * position in sync with the hero. While enabled, each enable and each active-room change snaps the
 * player icon to the hero's mapped position and centres the map area on it. Every Update then
 * eases the icon toward the hero. The close button enters PlayingState.
 */
using System;
using Assets.CodeBase.Data.World;
using Assets.CodeBase.Infrastructure.GameplayStates;
using CodeBase.View.Controllers.Hero;
using Assets.CodeBase.View.Controllers.Locations;
using CodeBase.Data.Services.SaveLoad;
using Data.Services;
using Infrastructure.States.GameplayStates;
using UnityEngine;
using UnityEngine.UI;
using View.Controllers.Locations;
using Zenject;
using Button = UnityEngine.UI.Button;
using Color = UnityEngine.Color;
using Object = UnityEngine.Object;

namespace View.Controllers.Map
{
    public class MapView : MonoBehaviour
    {
        public RectTransform MapArea;
        public RectTransform Viewport;
        
        public Image PlayerIcon;
        public Image EntranceIcon;
        public Button CloseButton;

        /// <summary>
        /// The lerp factor is deltaTime × speed: at 60 fps and a speed of 20, the icon covers about
        /// a third of the remaining distance each frame. Vector2.Lerp clamps factors above 1, so
        /// the icon snaps.
        /// </summary>
        public float PlayerLerpSpeed = 20;

        private MapBuilder _builder;
        private MapRoom _activeRoom;
        private HeroController _hero;
        private RectTransform _playerTransform;
        private LocationContainer _location;
        private IProgressService _progressService;
        private GameplayStateMachine _stateMachine;

        private MapViewModel _model;

        public bool Visible
        {
            set { gameObject.SetActive(value); }
        }

        [Inject]
        private void Construct(MapBuilder builder, HeroController hero, GameplayStateMachine stateMachine)
        {
            _stateMachine = stateMachine;
            _hero = hero;
            _builder = builder;
        }

        private void Awake()
        {
            _playerTransform = (RectTransform) PlayerIcon.transform;
            // Moved to the end of the sibling list so it draws above the map content.
            _playerTransform.SetAsLastSibling();
            CloseButton.onClick.AddListener(OnCloseClick);
        }

        private void OnEnable()
        {
            // Subscribes to a static event only while visible, and focuses immediately so the map
            // opens centred on the player.
            Room.ActiveRoomChanged += Focus;
            Focus();
        }

        private void OnDisable()
        {
            Room.ActiveRoomChanged -= Focus;
        }

        private void Update() =>
            UpdatePlayerPosition();

        public void BuildMap()
        {
            _model = _builder.Build(MapArea);
            // Built rooms are added after the icon, so it is moved to the end again to stay on
            // top.
            if (_playerTransform)
                _playerTransform.SetAsLastSibling();
        }

        private void UpdatePlayerPosition()
        {
            Vector2 playerPos = _builder.WorldToMap(_hero.transform.position);
            _playerTransform.anchoredPosition = Vector2.Lerp(_playerTransform.anchoredPosition, playerPos, Time.deltaTime * PlayerLerpSpeed);
        }

        private void Focus() =>
            FocusOnPlayer();

        private void FocusOnPlayer()
        {
            _playerTransform.anchoredPosition = _builder.WorldToMap(_hero.transform.position);
            FocusOn(_playerTransform.anchoredPosition);
        }
        
        // ReSharper disable once UnusedMember.Local
        private void FocusOnActiveRoom()
        {
            // Room centre, taken as the rect's position plus half its size.
            Vector2 activeRoomPos = _activeRoom.RectTransform.anchoredPosition + _activeRoom.RectTransform.rect.size / 2;
            FocusOn(activeRoomPos);
        }

        private void FocusOn(Vector2 pPos)
        {
            // Shifts MapArea by -p plus half the viewport size. A viewport of 800×600 and p =
            // (1000,200) give an anchoredPosition of (-600,100).
            var viewportCenterPos = Viewport.rect.size / 2;
            MapArea.anchoredPosition = -pPos + viewportCenterPos;
        }

        private void OnCloseClick() => 
            _stateMachine.Enter<PlayingState>();

        /// <summary>
        /// Destroys the old views before building again, then refocuses on the player.
        /// </summary>
        private void Rebuild()
        {
            _model.ClearView();
            _activeRoom = null;
            BuildMap();
            Focus();
        }
    }
}
