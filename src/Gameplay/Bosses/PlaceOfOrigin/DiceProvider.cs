/*
 * Wires and runs the room dice mechanic. DiceInstaller binds the scene's DiceProvider and
 * ArtifactService into the Zenject container. DiceProvider spawns a solution die whose changes set
 * the active value and element. When that die finishes, it drives the room dice animator. The
 * roll-finished callback from RoomDiceEvents then shows the scene for the active element and
 * lowers that element's resistance on the player and, if present, on the first hero boss.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers;
using CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles;
using Mechanics;
using UnityEngine;
using Zenject;
using Gameplay.Components;
using Gameplay.EffectProcessing.Affection;
using Identifiers = Infrastructure.Identifiers;
using Gameplay.Bosses.Midgets;
using Infrastructure.Injection;
using Assets.CodeBase.Infrastructure;

namespace Gameplay.Bosses.PlaceOfOrigin
{
    public class DiceInstaller : MonoInstaller, IInitializable
    {
        public DiceProvider DiceProvider;
        public ArtifactService ArtifactService;

        public override void InstallBindings()
        {
            // Binding itself for its interfaces registers it as IInitializable, so Zenject calls
            // Initialize after the bindings are installed.
            Container.BindInterfacesTo<DiceInstaller>().FromInstance(this);
            Container.BindInterfacesAndSelfTo<DiceProvider>().FromInstance(DiceProvider);
            Container.BindInterfacesAndSelfTo<ArtifactService>().FromInstance(ArtifactService);
        }

        public void Initialize()
        {
            // Hands the container to each LazyResolve wrapper once all bindings exist.
            Container.Resolve<LazyResolve<DiceProvider>>().With(Container);
            Container.Resolve<LazyResolve<ArtifactService>>().With(Container);
        }
    }

    public class DiceProvider : ControllerBase
    {
        public GameObject SolutionPrefab;
        public Animator RoomDiceAnimator;
        public RoomDiceEvents RoomDiceEvents;
        public GameObject FireScene, IceScene, PoisonScene, RadianceScene, BloodScene;

        public int ActiveDiceValue { get; set; }
        public Element ActiveDiceElement { get; set; }

        private int _startHash = Animator.StringToHash("Start");
        private int _stateHash = Animator.StringToHash("State");
        private int _outHash = Animator.StringToHash("Out");
        private int _resetHash = Animator.StringToHash("Reset");

        /// <summary>
        /// 0 means no roll since reset; after that it cycles 2, 3, 1, 2 as GetNextRoomDiceState
        /// defines.
        /// </summary>
        private int _currentRoomDiceState;

        private GabbyDictionary<Element, GameObject> _sceneByElement;
        private AffectionEntity _heroSceneAffection, _bossSceneAffection;
        private BossEntity _solutionEntity;

        protected override void OnAwake()
        {
            base.OnAwake();
            RoomDiceEvents.OnRollFinished += RoomRollFinished;
            RoomDiceEvents.OnSceneOut += DeactivateActiveScene;
            // Each element maps to its scene object; elements with no entry, such as Unknown, show
            // no scene.
            _sceneByElement = new GabbyDictionary<Element, GameObject>
            {
                [Element.Fire] = FireScene,
                [Element.Ice] = IceScene,
                [Element.Poison] = PoisonScene,
                [Element.Radiance] = RadianceScene,
                [Element.Blood] = BloodScene
            };
        }

        public GameObject InstantiateSolution(Vector3 worldPosition, float solutionDuration,
            UnfairDiceConfig unfairDiceConfig = null)
        {
            var solutionGameObject = Injected.Instantiate(SolutionPrefab, worldPosition, Quaternion.identity);
            var solutionRoller = solutionGameObject.GetComponent<DiceSolutionRoller>();
            // unfairDiceConfig may be null, the default, and is passed on as is.
            solutionRoller.SetUnfairConfig(unfairDiceConfig);
            solutionRoller.SetTimer(solutionDuration);
            solutionRoller.OnDiceValueChanged += SolutionValueChanged;
            solutionRoller.Finished += RollRoomDice;
            // Overwrites any previous solution reference; RollRoomDice destroys this entity when
            // the die finishes.
            _solutionEntity = CreateBossEntity.AsBossDependant().With(x => x.isSolution = true);

            return solutionGameObject;
        }

        public void HideActiveScene()
        {
            // With no roll since reset nothing is shown, so there is nothing to hide.
            if (_currentRoomDiceState == 0)
                return;

            RoomDiceAnimator.SetTrigger(_outHash);
            DeactivateSceneAffections();
        }

        public void RollRoomDice()
        {
            // The first roll fires Start; later rolls set State to the value stored by the
            // previous roll, and then the stored value advances. Example: Start and store 2; set 2
            // and store 3; set 3 and store 1; set 1 and store 2.
            if (_currentRoomDiceState == 0)
                RoomDiceAnimator.SetTrigger(_startHash);
            else
                RoomDiceAnimator.SetInteger(_stateHash, _currentRoomDiceState);

            _currentRoomDiceState = GetNextRoomDiceState();
            _solutionEntity.SafeDestroy();
        }

        public void ResetAll()
        {
            DeactivateSceneAffections();
            _currentRoomDiceState = 0;
            _solutionEntity.SafeDestroy();
            ActiveDiceElement = Element.Unknown;

            // Unity's bool check skips the animator once it has been destroyed.
            if (RoomDiceAnimator)
            {
                RoomDiceAnimator.SetInteger(_stateHash, _currentRoomDiceState);
                RoomDiceAnimator.SetTrigger(_resetHash);
            }
        }

        private void RoomRollFinished()
        {
            DeactivateActiveScene();
            // Turning every scene off first leaves at most the matching scene active.
            if (_sceneByElement.TryGetValue(ActiveDiceElement, out var scene))
                scene.SetActive(true);

            ActivateSceneAffections();
        }

        private void ActivateSceneAffections()
        {
            // Clearing the old affections first keeps repeated rolls from stacking resistance
            // penalties.
            DeactivateSceneAffections();
            // Applies a -1 change to the player's resistance stat for the active element.
            _heroSceneAffection = CreateAffectionEntity.Empty()
                .AddAffectionId(Assets.CodeBase.Common.Game.Identifiers.Next(Identifiers.Identity.Affection))
                .AddStatChanged(StatByActiveElement(), -1f)
                .AddTarget(Player);

            // The boss gets the penalty and a recalculation request only when a first hero boss
            // entity exists.
            if (FirstHeroEntity() != null)
            {
                _bossSceneAffection = CreateAffectionEntity.Empty()
                    .AddAffectionId(Assets.CodeBase.Common.Game.Identifiers.Next(Identifiers.Identity.Affection))
                    .AddStatChanged(StatByActiveElement(), -1f)
                    .AddTarget(FirstHeroEntity().Affectable);
                CreateAffectionEntity.Empty().AddTarget(FirstHeroEntity().Affectable).isRequestStatRecalculate = true;
            }
        }

        private StatsMain StatByActiveElement()
        {
            // Any other element, including Unknown, falls back to ResistFire.
            return ActiveDiceElement switch
            {
                Element.Blood => StatsMain.ResistBlood,
                Element.Radiance => StatsMain.ResistRadiance,
                Element.Fire => StatsMain.ResistFire,
                Element.Ice => StatsMain.ResistIce,
                Element.Poison => StatsMain.ResistPoison,
                _ => StatsMain.ResistFire
            };
        }

        private void DeactivateSceneAffections()
        {
            DestroyAffections();
            // After the affections are destroyed, recalculation requests are created for the
            // player and, if present, the boss, so their stats get recomputed.
            CreateAffectionEntity.Empty()
                .AddTarget(Player).isRequestStatRecalculate = true;
            if (FirstHeroEntity() != null)
                CreateAffectionEntity.Empty()
                    .AddTarget(FirstHeroEntity().Affectable).isRequestStatRecalculate = true;
        }

        /// <summary>
        /// Returns the game context's unique firstHeroBossEntity, which is null when none exists,
        /// so callers check it each time.
        /// </summary>
        private static GameEntity FirstHeroEntity() =>
            StaticCleaners.GameContext().firstHeroBossEntity;

        private void DeactivateActiveScene()
        {
            foreach (var scene in _sceneByElement.Values)
                scene.SetActive(false);
        }

        private void SolutionValueChanged(int newValue, Element newElement)
        {
            _solutionEntity.ReplaceRolledValue(newValue);
            ActiveDiceValue = newValue;
            ActiveDiceElement = newElement;
        }

        private void DestroyAffections()
        {
            // Null until the first activation; the boss one stays null when no first hero boss was
            // present.
            _heroSceneAffection?.SafeDestroy();
            _bossSceneAffection?.SafeDestroy();
        }

        private int GetNextRoomDiceState()
        {
            switch (_currentRoomDiceState)
            {
                case 0:
                    return 2;
                case 2:
                    return 3;
                case 3:
                    return 1;
                case 1:
                    return 2;
                default:
                    return 0;
            }
        }

        public override void CleanUp()
        {
            DeactivateSceneAffections();
            _solutionEntity.SafeDestroy();
            ActiveDiceElement = Element.Unknown;

            // Skips unsubscribing when the events object has already been destroyed.
            if (RoomDiceEvents)
            {
                RoomDiceEvents.OnRollFinished -= RoomRollFinished;
                RoomDiceEvents.OnSceneOut -= DeactivateActiveScene;
            }
        }
    }
}
