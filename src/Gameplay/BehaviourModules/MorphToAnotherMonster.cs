/*
 * Swaps a minion's current monster for another monster type in place. RefreshMonsterAndController
 * loads the target monster from the enemy repository and, if that monster has a prefab, spawns a
 * disabled, inactive instance of it far away under the parent. SwapMonster then moves that
 * instance's child parts and root components onto the parent over two deferred frames, and
 * resolves its promise once the UI is rebuilt. AddComponentAndMorph is the static entry point: it
 * adds this module one frame later, captures dialog-actor gold and loot overrides, prepares the
 * instance, and runs the swap a frame after that. The captured overrides are applied again at the
 * end of both swap paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.Enemies;
using Gameplay.Managers.Loot;
using Gameplay.Mechanics.Monsters;
using RSG;
using UnityEngine;
using UnityEngine.Audio;
using Zenject;
using Assets.CodeBase.Common.Extensions;
using Common.Extensions;
using CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.View.Controllers.StageDialogs;
using View.Controllers.StageDialogs.SpeechAudio;

namespace Gameplay.BehaviourModules
{
    public class MorphToAnotherMonster : BehaviourModule
    {
        /// <summary>
        /// Target monster type. After changing it, RefreshMonsterAndController must run again so
        /// that _monster and the hidden instance match it.
        /// </summary>
        [SerializeField] public MonsterTypeId NewMonster;
        /// <summary>
        /// When false, the parent's behaviours are cleared before the new parts arrive. When true,
        /// they are kept.
        /// </summary>
        public bool BehavioursStays;
        /// <summary>
        /// Passed to Parent.RefreshAnimations once the new parts are in place.
        /// </summary>
        public bool ForceToIdle;

        /// <summary>
        /// Monster data loaded by RefreshMonsterAndController. SwapMonster reads its Prefab, so it
        /// must be set before any swap.
        /// </summary>
        private Monster _monster;
        /// <summary>
        /// Hidden instance of the new monster's prefab. Its children are moved to the parent, its
        /// root components are copied, and then it is destroyed.
        /// </summary>
        private MinionController _morphMonsterController;

        /// <summary>
        /// Gold and loot overrides copied from a DialogActorController on the parent by
        /// PreserveLootOverridesIfNeeded. When there is no such controller they stay false, empty
        /// and zero, and nothing is overridden.
        /// </summary>
        private bool _overrideLootFromDialogActor;
        private List<ItemPrototypeId> _actorLoot;
        private bool _overrideGoldFromDialogActor;
        private int _actorGoldDrop;

        private IItemStatsGenerator _itemStatsGenerator;

        [Inject]

        void Construct(IItemStatsGenerator itemStatsGenerator) =>
            _itemStatsGenerator = itemStatsGenerator;

        /// <summary>
        /// Only stores the id. Nothing is reloaded until RefreshMonsterAndController runs.
        /// </summary>
        public void SetMonster(MonsterTypeId monsterTypeId) =>
            NewMonster = monsterTypeId;

        public IPromise SwapMonster()
        {
            Promise finishPromise = new();

            // A monster without a prefab gets a data-only swap: no parts are moved, overrides are
            // applied, and the promise is resolved before this method returns.
            if (_monster.Prefab == null)
            {
                Parent.SwapMonster(_monster, false);

                ApplyLootOverrides();

                finishPromise.Resolve();
                return finishPromise;
            }

            // Old parts are cleaned up, and behaviours cleared if requested, before the hidden
            // instance is brought in and its parts are moved over.
            Parent.CleanupEnemyPartsForSwap();
            ClearOldBehavioursIfNeeded();

            // The instance was spawned at (9999, 9999). Putting it back at the parent's origin
            // means its children, reparented with world positions kept, land at the same offsets
            // from the parent that they had in the prefab.
            BringHiddenMorphedMonster();

            Monster.MorphTo(_monster);

            ReplaceChildren();
            Parent.SwapEnemyParts(_morphMonsterController);

            Parent.RefreshSounds();
            Parent.RefreshTargetingComponentsOnEntity();

            // Unity removes objects passed to Destroy at the end of the frame. Waiting one frame
            // means the old parts destroyed in ReplaceChildren are gone before components are
            // copied and the hitbox and behaviours are set up again.
            global::Common.Delay.OneFrame(() =>
            {
                Parent.Monster.Appearance = Parent.Graphics;

                // Components are copied off the hidden instance before it is destroyed on the next
                // line, because this is the last point where they can still be read.
                CopyRootComponents();

                _morphMonsterController.Destroy();

                Parent.HitDetector.InitializeHitbox();


                Parent.SetupBehaviours();

                Parent.RefreshMinionEntity();

                FixDialogActorControllerIfNeeded();

                Parent.RefreshAnimations(ForceToIdle);

                // A second frame delay puts the bar rebuild after the work above. Overrides are
                // applied as the last step before the promise resolves.
                global::Common.Delay.OneFrame(() =>
                {
                    Parent.EnemyUI.ReInitializeBars();
                    Parent.EnemyUI.RefreshUIPositions();

                    ApplyLootOverrides();

                    finishPromise.Resolve();
                });
            });
            
            return finishPromise;

        }

        /// <summary>
        /// Destroys any previous hidden instance, reloads _monster for NewMonster, and spawns a new
        /// instance only when the monster has a prefab. Without a prefab, the old reference stays
        /// pointing at the destroyed object.
        /// </summary>
        public void RefreshMonsterAndController()
        {
            if (_morphMonsterController != null)
                _morphMonsterController.Destroy();

            _monster = Repo.Enemies.Get(NewMonster);
            if (_monster.Prefab != null)
            {
                // The instance gets a NullMonster placeholder instead of real data. Its controller
                // is disabled and its GameObject is deactivated until SwapMonster moves its parts.
                _morphMonsterController = Injected.Instantiate(_monster.Prefab, new Vector3(9999, 9999), Quaternion.identity, Parent.transform)
                    .GetComponent<MinionController>()
                    .With(x => x.Monster = NullMonster.New())
                    .With(x => x.enabled = false)
                    .DeactivateGameObject();
            }
        }
        

        /// <summary>
        /// parentObject is used only in the error message. If the controller is destroyed before
        /// the first frame passes, the error is logged and the promise still resolves, so callers
        /// continue.
        /// </summary>
        public static IPromise AddComponentAndMorph(MinionController minionController, MonsterTypeId monsterTypeId, string parentObject)
        {
            Promise finishPromise = new();

            global::Common.Delay.OneFrame(() =>
            {
                if (!minionController)
                {
                    Debug.LogError($"{parentObject} could not morph because minionController was destroyed");
                    finishPromise.Resolve();
                    return;
                }

                // Overrides are captured from the DialogActorController before SetMonster and
                // RefreshMonsterAndController prepare the new instance.
                MorphToAnotherMonster morph = minionController
                    .AddComponent<MorphToAnotherMonster>()
                    .Do(Injected.Inject)
                    .With(x => x.Parent = minionController)
                    .Do(x => x.PreserveLootOverridesIfNeeded(minionController))
                    .Do(x => x.SetMonster(monsterTypeId))
                    .Do(x => x.RefreshMonsterAndController());

                global::Common.Delay.OneFrame(() =>
                {
                    morph.SwapMonster().Then(() => Debug.Log($"Morphing {morph.Parent} is being finished")).Done(finishPromise.Resolve);
                });
            });
            
            return finishPromise;
        }



        /// <summary>
        /// Reads override flags and values from a DialogActorController on the given minion. If
        /// there is none, the override fields keep their defaults.
        /// </summary>
        private void PreserveLootOverridesIfNeeded(MinionController minionController)
        {
            DialogActorController dialogActorController = minionController.GetComponent<DialogActorController>();
            if (!dialogActorController)
                return;

            _overrideGoldFromDialogActor = dialogActorController.OverrideGold;
            _actorGoldDrop = dialogActorController.ActorGoldDrop;

            _overrideLootFromDialogActor = dialogActorController.OverrideLoot;
            _actorLoot = dialogActorController.ActorLoot;

        }

        /// <summary>
        /// The gold override sets GoldReward directly. The loot override rolls new items from
        /// _actorLoot through the item stats generator and clears LootData.
        /// </summary>
        private void ApplyLootOverrides()
        {
            if (_overrideGoldFromDialogActor)
                Parent.Monster.GoldReward = _actorGoldDrop;

            if (_overrideLootFromDialogActor)
            {
                Parent.Monster.Loot = _itemStatsGenerator.GenerateAndRoll(_actorLoot);
                Parent.Monster.LootData = null;
            }
        }

        private void ClearOldBehavioursIfNeeded()
        {
            if (!BehavioursStays)
                Parent.ClearBehaviours();
        }

        private void BringHiddenMorphedMonster() =>
            _morphMonsterController.transform.localPosition = Vector3.zero;

        /// <summary>
        /// The first pass destroys only the parent's children that are one of the five known parts
        /// (graphics, conductor, hit detector, defence focus point, sound). It skips the hidden
        /// instance and any EnemyUI child. Destroy is deferred until the end of the frame, so
        /// destroying inside the foreach does not disturb the loop.
        /// </summary>
        private void ReplaceChildren()
        {
            //Destroy old parts
            foreach (Transform tr in Parent.transform)
            {
                if (tr == _morphMonsterController.transform)
                    continue;
                
                if (tr.GetComponent<EnemyUI>() != null)
                    continue;

                if (tr == Parent.Graphics.transform ||
                    tr == Parent.Conductor.transform ||
                    tr == Parent.HitDetector.transform ||
                    tr == Parent.DefenceFocusPoint.transform ||
                    tr == Parent.Sound.transform)
                    Destroy(tr.gameObject);
            }

            //Move new parts to parent            
            for (int i = _morphMonsterController.transform.childCount - 1; i >= 0; i--)
            {
                Transform childTr = _morphMonsterController.transform.GetChild(i);
                
                // The instance's EnemyUI stays behind and is destroyed with it. The parent keeps
                // its own EnemyUI, which is reinitialised later.
                if (childTr.GetComponent<EnemyUI>() != null)
                    continue;

                childTr.SetParent(Parent.transform, true);
                childTr.ActivateGameObject();
            }
        }

        /// <summary>
        /// Every root component except MinionController, Transform and this module is copied.
        /// ICopyable components copy themselves, and all others use ReflectionCopyTo. Afterwards
        /// every EnemyDependant under the parent, including parts just moved from the instance, is
        /// pointed at the parent controller.
        /// </summary>
        private void CopyRootComponents()
        {
            //Copy components to parent
            Component[] rootComponents = _morphMonsterController.GetComponents<Component>();

            foreach (Component componentToCopy in rootComponents)
            {
                if (componentToCopy is MinionController)
                    continue;
                
                if (componentToCopy is Transform)
                    continue;

                if(componentToCopy is MorphToAnotherMonster)
                    continue;

                if(componentToCopy is ICopyable copyable)
                    copyable.CopyTo(Parent.gameObject);
                else
                    componentToCopy.ReflectionCopyTo(Parent.gameObject);
            }

            EnemyDependant[] dependantChildren = Parent.GetComponentsInChildren<EnemyDependant>();

            foreach (EnemyDependant enemyDependantChild in dependantChildren)
                enemyDependantChild.Parent = Parent;
        }

        /// <summary>
        /// Returns early if this module is gone or there is no DialogActorController on this
        /// object. Otherwise it rebinds the controller's references to the parent's new conductor,
        /// animator and sprite renderer.
        /// </summary>
        private void FixDialogActorControllerIfNeeded()
        {
            if (this.IsDestroyedOrNull())
                return;

            var dialogActorController = GetComponent<DialogActorController>();

            if (dialogActorController == null)
                return;

            dialogActorController.MinionController = Parent;
            dialogActorController.EnemyConductor = Parent.Conductor;
            dialogActorController.Animator = Parent.Conductor.GetComponent<Animator>();
            dialogActorController.SpriteRenderer = Parent.Graphics.SrEnemy;
            
            var audioPlayers = GetComponentsInChildren<SpeechAudioPlayer>().ToList();
            // With fewer than two speech players, the current assignment is left as it is.
            if (audioPlayers.Count < 2) return;
            // When two or more exist, the player the controller currently references is destroyed
            // after its Output is kept. The first remaining player takes its place, centred, and
            // inherits that Output. Example: the controller references A, and B came with the new
            // parts, so A is destroyed and B is used with A's Output.
            var emptyAudioPlayer = audioPlayers.Find(player => player == dialogActorController.SpeechPlayer);
            AudioMixerGroup providedOutput = null;
            if (emptyAudioPlayer)
            {
                providedOutput = emptyAudioPlayer.Output;
                dialogActorController.SpeechPlayer = null;
                Destroy(emptyAudioPlayer.gameObject);
                audioPlayers.Remove(emptyAudioPlayer);
            }
                
            var usedAudioPlayer = audioPlayers.FirstOrDefault();
            if (usedAudioPlayer)
            {
                dialogActorController.SpeechPlayer = usedAudioPlayer;
                usedAudioPlayer.transform.localPosition = Vector3.zero;
                    
                if (providedOutput)
                    dialogActorController.SpeechPlayer.Output = providedOutput;
            }
        }

    }
}
