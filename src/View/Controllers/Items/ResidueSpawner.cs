/*
 * Acts as a catch-all sub-inventory that accepts any item, queues it, and at the end of the frame
 * spawns all queued items as one loot container beside the hero. TryAddItem removes the item from
 * the game cache and appends it to a pending list. LateUpdate turns a non-empty list into a single
 * container. Drops made while the hero stands still are spread out sideways, and the hero's Moved
 * event resets that spread. Removal calls throw and Contains reports false, so this sub-inventory
 * only ever receives items.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.Loot;
using Assets.CodeBase.View.ItemContainers;
using CodeBase.View.Controllers.Hero;
using UnityEngine;
using Zenject;

namespace View.Controllers.Items
{
    public class ResidueSpawner : MonoBehaviour, ISubInventory
    {
        public ItemLootContainerController ItemLootPrefab;
        public float DistanceFromHeroRight = 3;
        public float DistanceFromHeroLeft = 1;
        public float NextNeighbourDistance = 0.2f;
        /// <summary>
        /// Number of side-by-side slots the neighbour offset cycles through before wrapping back to
        /// the first; must be positive, since it is used as an integer modulus.
        /// </summary>
        public int MaxLootNeighbours = 4;

        private readonly List<Item> _pendingLoot =
            new List<Item>();

        /// <summary>
        /// Counts drops since the hero last moved. NextLootPosition reads and increments it, and
        /// OnHeroMoved sets it back to zero.
        /// </summary>
        private int _lootsDropped;
        private int _rightLootsDropped;
        private HeroController _hero;

        [Inject]
        private void Construct(HeroController hero) =>
            _hero = hero;

        /// <summary>
        /// Subscribing here needs Construct to have set _hero already, otherwise this line
        /// dereferences null.
        /// </summary>
        private void Awake() =>
            _hero.Moved += OnHeroMoved;

        private void OnDestroy() =>
            _hero.Moved -= OnHeroMoved;

        private void LateUpdate()
        {
            if (_pendingLoot.Count <= 0)
                return;

            SpawnPendingLoot();
        }

        private void SpawnPendingLoot()
        {
            // Everything queued since the last spawn goes into this one container.
            LootContainer loot = new LootContainer(_pendingLoot);
            _pendingLoot.Clear();
            ItemLootContainerController lootItem = Injected.Instantiate(ItemLootPrefab);
            lootItem.transform.position = NextLootPosition();
            lootItem.Set(loot);
            lootItem.ImageFx.Play();
        }

        private Vector3 NextLootPosition()
        {
            // With the defaults, TurnDirection 1 gives +3 and any other value gives -1, so loot
            // lands farther ahead when facing right.
            float xOffset = _hero.TurnDirection == 1 ? DistanceFromHeroRight : -DistanceFromHeroLeft;
            // Post-increment runs first, then % and * left to right. With the defaults, the first
            // drop gives 0 % 4 * 0.2 = 0, the second 0.2, and the fifth (count 4) wraps back to 0.
            float neighbourOffset =
                _lootsDropped++ % MaxLootNeighbours *
                NextNeighbourDistance;

            // Only x is offset; y and z follow the hero's position.
            return _hero.transform.position +
                   new Vector3(xOffset + neighbourOffset, 0f);
        }

        /// <summary>
        /// Accepts every prototype id.
        /// </summary>
        public bool Matches(ItemPrototypeId id) => 
            true;

        /// <summary>
        /// Always succeeds with no residue. The item is gone from the cache at once but appears in
        /// the world only at the next LateUpdate.
        /// </summary>
        public bool TryAddItem(Item item, out Item residue)
        {
            ItemGameCache.Destroy(item.InstanceId);
            _pendingLoot.Add(item);
            residue = null;
            return true;
        }

        public Item RemoveItem(ItemPrototypeId id) => 
            throw new InvalidOperationException("Remove item should already be handled by another ISubInventory by this point.");

        public Item TakeItem(ItemPrototypeId id) => 
            throw new InvalidOperationException("Take item should already be handled by another ISubInventory by this point.");

        public bool Contains(ItemPrototypeId id) =>
            false;

        public bool CanTryAddItem => false;

        private void OnHeroMoved() =>
            _lootsDropped = 0;
    }
}
