/*
 * A clickable item-loot container. A click is rejected during a dialog or when the hero is too far
 * away. An emptied container is destroyed, and a locked one needs its key item, which is consumed.
 * After that, Open shows the shared LootController window and enters LootingState. A one-shot
 * close handler returns the game to PlayingState and destroys the object if it is now empty. On
 * start the container gets a UniqueId and registers with ItemLootWatcherService, and it
 * unregisters on destroy, so its contents, lock and opened state can be saved. Drop and DropTo
 * place dynamically spawned containers and assign their loot.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Infrastructure.Identifiers;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.StaticData;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.Sound;
using Sound;
using UnityEngine;
using View.Controllers.Items;
using View.SceneText;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Loot
{
    public class ItemLootContainerController : LootContainerController
    {
        /// <summary>
        /// When false, an empty container destroys itself on click or when the loot window closes.
        /// The watcher also uses it to decide which scene-placed loot is kept or saved.
        /// </summary>
        public bool StaysWhenEmptied;

        public UIImageSpriteFx OpenFx;
        public UIImageSpriteFx LockOpenFx;

        public AudioSource OpenSound;

        /// <summary>
        /// Only the first open plays the open effect and raises Opened. The watcher saves and
        /// restores this flag.
        /// </summary>
        public bool OpenedOnce { get; set; }

        /// <summary>
        /// While Locked, a click needs an inventory item with the Key prototype id. That item is
        /// taken on unlock.
        /// </summary>
        public bool Locked;
        public ItemPrototypeId Key;

        /// <summary>
        /// Fetches or adds the UniqueId component on first access and caches it in _uniqueId.
        /// </summary>
        public UniqueId UniqueId => this.GetOrAddComponent(ref _uniqueId);

        /// <summary>
        /// Both Items and Gold read through LootContainer, so a container must be set first.
        /// </summary>
        public ReadOnlyCollection<Item> Items => LootContainer.Items.AsReadOnly();
        public int Gold => LootContainer.Gold;

        public OpenedEvent Opened;
        public UnlockedEvent OnUnlocked;

        private LootController _loot;
        private ItemLootWatcherService _watcherService;
        private UniqueId _uniqueId;
        private global::View.Components.CheckRectTransformVisible _checkVisible;

        private Inventory _inventory;
        private SceneTextMaker _textMaker;
        private ISoundService _sounds;
        private GameplayStateMachine _stateMachine;

        [Inject]
        private void Construct(
            LootController loot,
            ItemLootWatcherService watcherService,
            Inventory inventory,
            SceneTextMaker textMaker,
            ISoundService sounds,
            GameplayStateMachine stateMachine)
        {
            _textMaker = textMaker;
            _inventory = inventory;
            _watcherService = watcherService;
            _loot = loot;
            _sounds = sounds;
            _stateMachine = stateMachine;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            _checkVisible = Canvas.GetComponent<global::View.Components.CheckRectTransformVisible>();

            // The lock effect object is visible only for containers that start out locked.
            if (LockOpenFx)
                LockOpenFx.gameObject.SetActive(Locked);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // A fresh id is generated when none is set, so the watcher has an id to save this
            // container under.
            if (UniqueId.Unset)
                UniqueId.GenerateNewId();

            _watcherService.RegisterAppears(this);
        }

        /// <summary>
        /// The watcher treats this differently by type. Scene-placed chests are recorded as picked
        /// up, and other loot is dropped from the dynamic list.
        /// </summary>
        private void OnDestroy() =>
            _watcherService.RegisterDisappears(this);

        protected override void ProcessClick()
        {
            if (Game.HasActiveDialog)
                return;

            if (IsPlayerTooFar())
            {
                _sounds.SoundUI.Play(GeneralSoundClip.TooFar);
                _textMaker.ObjectMessage("SceneMessag/TooFar".LocalizeOrWarnAndUseTerm(), Color.red, transform.position);
                return;
            }

            base.ProcessClick();

            // An empty container that does not stay when emptied is removed on click instead of
            // opening an empty window.
            if (ShouldBeDestroyed())
            {
                Destroy(gameObject);
                return;
            }

            if (Locked)
            {
                // Without the key, the click stops after a message. BuildLockMessage also plays
                // the locked sound.
                if (!_inventory.Contains(Key))
                {
                    _textMaker.ObjectMessage(BuildLockMessage(), Color.red, transform.position);
                    return;
                }

                // The key is consumed before unlocking, so one key opens one lock.
                _inventory.TakeItem(Key);
                Unlock();
            }

            Open();
        }

        public void Unlock()
        {
            Locked = false;
            _sounds.SoundUI.Play(GeneralSoundClip.Unlocked);
            _textMaker.ObjectMessage("SceneMessag/Unlocked".LocalizeOrWarnAndUseTerm(), Color.yellow, transform.position);
            
            if(LockOpenFx)
                LockOpenFx.Play();
            
            OnUnlocked?.Invoke();
        }

        /// <summary>
        /// Locking also resets the opened state, so the next open plays the open effect and raises
        /// Opened again.
        /// </summary>
        public void Lock()
        {
            Locked = true;
            ResetOpenedState();
        }

        public void LockWithKey(ItemPrototypeId key)
        {
            // Lock runs first, then the key is replaced. The container then needs the new key.
            Lock();
            Key = key;
        }

        public void ResetOpenedState()
        {
            OpenedOnce = false;
            
            if(OpenFx)
                OpenFx.SetSprite(OpenFx.InitialSprite);
        }

        public void PlayOpen() => OpenFx?.Play();

        private string BuildLockMessage()
        {
            // If no prototype is found for the key, the null-conditional yields null.
            // GetValueOrDefault then turns that into false, which selects the generic locked
            // message.
            bool? keyIsQuestItem = Repo.Items.GetOriginalPrototype((int)Key)?.QuestItem;
            bool keyForQuest = keyIsQuestItem.GetValueOrDefault();

            _sounds.SoundUI.Play(GeneralSoundClip.Locked);
            return keyForQuest
                ? "SceneMessag/LockedWithKey".LocalizeOrWarnAndUseTerm()
                : "SceneMessag/Locked".LocalizeOrWarnAndUseTerm();
        }

        /// <summary>
        /// A repeated open still plays the sound and shows the window. Only the one-time effect and
        /// event are skipped.
        /// </summary>
        public virtual void Open()
        {
            if (!OpenedOnce)
            {
                PlayOpen();
                Opened?.Invoke();
                OpenedOnce = true;
            }

            OpenSound?.Play();

            _loot.Show(this);
            _loot.Set(LootContainer);

            // Each open adds the local function as a handler. It removes itself on the first
            // close, so each open reacts to exactly one close.
            _loot.OnCloseCallback += OnLootClosed;
            _stateMachine.Enter<global::Infrastructure.States.GameplayStates.LootingState>();

            void OnLootClosed(HashSet<Item> taken)
            {
                _loot.OnCloseCallback -= OnLootClosed;

                _stateMachine.Enter<global::Infrastructure.States.GameplayStates.PlayingState>();

                // Emptiness is checked after the window closes, because taking the last items
                // there is what empties the container.
                if (ShouldBeDestroyed())
                    Destroy(gameObject);
            }
        }

        /// <summary>
        /// Resets z and scale, doubles the scale, and then snaps the container to the floor under
        /// the given point. With autoLayer left true, the sorting layer is picked from where the
        /// hero stands.
        /// </summary>
        public void Drop(Vector2 from, LootContainer container, bool autoLayer = true, bool beforeHero = false)
        {
            transform.SetUnityZAndScale();
            transform.Scale(2f);
            PositionOnGround(from, autoLayer, beforeHero);
            Set(container);
            ImageFx.Play();
        }

        /// <summary>
        /// Places the container at the exact point with z -1, without looking up the floor. The
        /// sorting layer is left unchanged.
        /// </summary>
        public void DropTo(Vector2 to, LootContainer container)
        {
            transform.SetUnityZAndScale();
            transform.Scale(2f);
            transform.position = new Vector3(to.x, to.y, -1);

            Set(container);
            ImageFx.Play();
        }

        private bool ShouldBeDestroyed() =>
            LootContainer.IsEmpty && !StaysWhenEmptied;
    }
}
