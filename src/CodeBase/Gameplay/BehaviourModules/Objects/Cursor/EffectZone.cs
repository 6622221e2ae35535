/*
 * Applies a list of effects to the hero each time the cursor enters a watched zone. The watcher's
 * enter event drives ProduceEffects. It creates one effect entity per description with the
 * environment as producer, raises OnProduce, and can spawn an effect prefab at the cursor's world
 * position. It can also remove the zone. The subscription is made in Awake and undone in CleanUp
 * or just before the zone removes itself.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers;
using CodeBase.View.Controllers.Hero;
using Assets.CodeBase.View.Controllers.MainCamera;
using Gameplay.BehaviourModules.Objects.Cursor;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Infrastructure.InputService;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Cursor
{
    public class EffectZone : ControllerBase
    {
        public CursorZoneWatcher ZoneWatcher;
        public List<EffectDescription> EffectsToProduce;
        public UnityEvent OnProduce;
        public GameObject OnProduceFxPrefab;
        public bool DestroyWhenAffected;
        public bool IgnoreIfCursorIsTrapped;

        private HeroController _hero;
        private InputService _inputService;
        private CameraController _cameras;

        [Inject]
        private void Construct(HeroController hero, InputService inputService, CameraController cameras)
        {
            _cameras = cameras;
            _inputService = inputService;
            _hero = hero;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            ZoneWatcher.OnCursorEnter += ProduceEffects;
        }

        private void ProduceEffects(Vector3 a)
        {
            // When the option is set, entries are ignored while the cursor is trapped. In that
            // case no effects, event or effect prefab are produced.
            if (IgnoreIfCursorIsTrapped && global::Assets.CodeBase.View.UI.Cursor.CursorIsTrapped)
                return;
            
            foreach (EffectDescription effectDescription in EffectsToProduce) 
                CreateEffectEntity.AsEffect(effectDescription, EnvironmentProducer.Instance, _hero.Affectable, true);
            
            OnProduce?.Invoke();

            if (OnProduceFxPrefab)
                Injected.Instantiate(OnProduceFxPrefab,
                    CursorWorldPosition(),
                    Quaternion.identity);
            
            // A zone that does not destroy itself applies its effects again on every later cursor
            // entry.
            if (!DestroyWhenAffected) 
                return;
            
            // Unsubscribing first ensures no further entry can trigger effects while the object is
            // being torn down.
            ZoneWatcher.OnCursorEnter -= ProduceEffects;
                
            // An ISelfDestruct component is used for immediate destruction when present; otherwise
            // the object is destroyed directly.
            if (GetComponent<ISelfDestruct>() is {} destruct)
                destruct.DestructImmediate();
            else
                Destroy(gameObject);
        }

        public override void CleanUp() 
        {
            base.CleanUp();
            ZoneWatcher.OnCursorEnter -= ProduceEffects;
        }

        /// <summary>
        /// A screen z of 1 places the point one unit in front of the game camera, and the Vector2
        /// cast then drops z.
        /// </summary>
        private Vector2 CursorWorldPosition() => (Vector2)_cameras.Camera.GameCamera.ScreenToWorldPoint(new Vector3(
            _inputService.MousePosition.x,
            _inputService.MousePosition.y,
            1f));
    }
}
