/*
 * Pressure plate that counts as pressed while any collider on the Player or Objects layers,
 * triggers included, overlaps it. Trigger enter and exit both recount overlaps and assign Pressed.
 * The setter reacts only to a real change: it swaps the sprite and invokes the pressed or released
 * event. The pressed flag is saved per UniqueId in the scene's dungeon state. After a load or a
 * respawn, the current flag is reported again 0.1 s later, so listeners receive it even when
 * nothing changed. The button registers with the location as a spawn point on Start and
 * unregisters while being destroyed.
 */
using Common;
using Assets.CodeBase.Data;
using Assets.CodeBase.View.Controllers.Locations;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Gameplay.BehaviourModules.Objects.Traps
{
    public class FloorButton : SpawnPoint
    {
        public Sprite NormalSprite;
        public Sprite PressedSprite;
        public SpriteRenderer SpriteRenderer;
        public UnityEvent EventPressed = new UnityEvent();
        public UnityEvent EventReleased = new UnityEvent();

        Collider2D _collider2D;
        /// <summary>
        /// A single-slot buffer is enough because only whether at least one collider overlaps
        /// matters, not which one.
        /// </summary>
        Collider2D[] _overlapResults = new Collider2D[1];
        bool _pressed;
        ContactFilter2D _filter;
        

        LocationContainer _location;

        public bool Pressed
        {
            get => _pressed;
            set
            {
                // Setting the same value again does nothing, so repeated trigger callbacks cannot
                // fire duplicate events.
                if (_pressed == value)
                    return;

                _pressed = value;
                PressedChanged();
            }
        }

        [Inject]
        void Construct(LocationContainer location)
        {
            _location = location;
        }

        protected override void OnStart()
        {
            base.OnStart();

            _location.RegisterSpawnPoint(this);
        }

        public override void Respawn()
        {
            // Respawn reports the stored flag again and does not recount overlaps.
            ReportPressedChangedDelayed();
        }

        void ReportPressedChangedDelayed()
        {
            Delay.WithCoroutineFor(0.1f, PressedChanged);
        }

        public override void UpdateProgress(ProgressData progress)
        {
            // The flag is written on every save, including false, so a released button overwrites
            // an earlier pressed entry.
            progress.DungeonData.GetDungeonState(gameObject.scene.name).PressedButtonsStates[UniqueId.Id] = _pressed;
        }

        public override void LoadProgress(ProgressData progress)
        {
            if (progress.DungeonData.GetDungeonState(gameObject.scene.name).PressedButtonsStates.TryGetValue(UniqueId.Id, out bool pressed))
            {
                // This writes the field directly and skips the setter, so no event fires yet. The
                // delayed call below reports the loaded value, or the current one if nothing was
                // saved.
                _pressed = pressed;
            }

            ReportPressedChangedDelayed();
        }

        void PressedChanged()
        {
            if (Pressed)
            {
                SpriteRenderer.sprite = PressedSprite;
                EventPressed?.Invoke();
            }
            else
            {
                SpriteRenderer.sprite = NormalSprite;
                EventReleased?.Invoke();
            }
        }

        /// <summary>
        /// Unity calls Reset in the editor when the component is added or reset, so this fills in
        /// the renderer from the same object.
        /// </summary>
        void Reset()
        {
            SpriteRenderer = GetComponent<SpriteRenderer>();
        }

        protected override void OnAwake()
        {
            base.OnAwake();

            // The normal sprite is shown at Awake; a pressed state that is loaded or reported
            // later replaces it.
            SpriteRenderer.sprite = NormalSprite;
            _collider2D = GetComponent<Collider2D>();
            _filter = new ContactFilter2D()
            {
                useTriggers = true,
                useLayerMask = true,
                layerMask = 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("Objects")
            };
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            // The overlap is recounted instead of toggled, so the button stays pressed while
            // another collider remains on it after one leaves.
            Pressed = CheckCollisions();
        }

        void OnTriggerExit2D(Collider2D other)
        {
            Pressed = CheckCollisions();
        }

        bool CheckCollisions()
        {
            var results = Physics2D.OverlapCollider(_collider2D, _filter, _overlapResults);
            return results > 0;
        }

        protected override void OnDestroying()
        {
            // The button unregisters from the location before the base teardown runs.
            _location.UnregisterSpawnPoint(this);

            base.OnDestroying();
        }
    }
}
