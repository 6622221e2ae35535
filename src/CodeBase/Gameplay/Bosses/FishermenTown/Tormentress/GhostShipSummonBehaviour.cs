/*
 * Starts a boss's ghost ship phase. It plays the teleport ability and frees the hero and enemy
 * pack from the active stop zone. It then plays the intro dialog and spawns the ship prefab under
 * a tagged spawn point after ShipSpawnDelay. OnAwake locates the spawn point and its child dialog,
 * and both StartGhostShipSequence and SpawnShip rely on them. Once the player has seen the intro,
 * the dialog plays in its light form and the ship's first shot is timed from its spawn with a
 * five-second delay.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.StageDialogs;
using Gameplay.Bosses.AbilityScenarios.Sequences;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.View.Components.BossStuff;
using CodeBase.View.Controllers.Hero;
using Common;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress
{
    public class GhostShipSummonBehaviour : BehaviourModule
    {
        private const int TeleportToGhostShipAbilityIndex = 4;
        
        public GameObject GhostShipPrefab;
        public GameObject ZonePrefab;
        public GameObject ZoneParent;
        public List<Transform> ZonePoints;
        public float ShipSpawnDelay = 4;
        public int MaxZones = 6;
        
        private StageDialogController _startSequenceDialog;
        private HeroController _hero;
        private SpawnPoint _ghostShipSpawnPoint;
        private EnemyPackController _enemyPack;
        
        [Inject]
        private void Construct(IBossAbilityPicker abilityPicker, HeroController hero, EnemyPackController enemyPack)
        {
            _enemyPack = enemyPack;
            _hero = hero;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            // Requires a scene object tagged GhostShipParent that carries a SpawnPoint; if no such
            // object exists, FindWithTag returns null and this line throws. The dialog is then
            // taken from that object's children.
            _ghostShipSpawnPoint = GameObject.FindWithTag("GhostShipParent").GetComponent<SpawnPoint>();
            
            _startSequenceDialog = _ghostShipSpawnPoint.GetComponentInChildren<StageDialogController>();
        }

        protected override void OnStart()
        {
            base.OnStart();
            
            Parent.OnEnteredBattle += EnterBattleAsBoss;
        }

        private void EnterBattleAsBoss()
        {
            // Detaches the zone parent to the scene root while keeping its world position, so
            // later movement of this boss no longer carries the zones along.
            ZoneParent.transform.SetParent(null, true);
        }

        public void StartGhostShipSequence()
        {
            Conductor.PlayAbility(TeleportToGhostShipAbilityIndex);
            _enemyPack.ActiveStopZone.ReleaseMovement();
            _hero.MovementLockedByStopZone = false;
            
            if (Player.Knowledge.Dialogs.FishermenTown.GhostShipIntroSeen)
                _startSequenceDialog.LightDialog = true;
            
            _startSequenceDialog.Play();
            
            // SpawnShip is handed to Delay.WithCoroutineFor with ShipSpawnDelay, hosted on this
            // behaviour, instead of running immediately.
            Delay.WithCoroutineFor(ShipSpawnDelay, this, SpawnShip);
        }

        private void SpawnShip()
        {
            // The ship is parented to the spawn point and gets a BossDependantGameObject. When the
            // point is Turned, the ship's local scale is replaced by one built from the prefab's
            // scale and the negated prefab x.
            var ship = Injected
                .Instantiate(GhostShipPrefab,
                             _ghostShipSpawnPoint.transform.position,
                             _ghostShipSpawnPoint.transform)
                .With(x => x.transform.localScale = GhostShipPrefab.transform.localScale.X(
                          -GhostShipPrefab.transform.localScale.x),
                      _ghostShipSpawnPoint.Turned)
                .With(x => x.AddComponent<BossDependantGameObject>());

            // The ship's own OnEnable already wound up its timer from the prefab's StartDelay
            // during Instantiate. This repeats the wind-up with StartDelay 5, so the first shot
            // comes five seconds after spawning.
            if (Player.Knowledge.Dialogs.FishermenTown.GhostShipIntroSeen)
                ship.GetComponent<GhostShipBehaviour>()
                    .With(x => x.StartDelay = 5)
                    .WindupStartDelay();
        }
    }
}
