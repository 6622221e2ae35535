/*
 * Spawns hanging objects in left/right pairs across the ChainedHook children found at Awake.
 * SpawnPair sorts the empty hooks by side and picks one random hook and one random prefab per
 * side. It pairs the two objects with each other before animating them, because activation of the
 * left object needs its partner for the rope link. Then it plays a sound.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using UnityEngine;
using View.Components.Sounds;

namespace Gameplay.Bosses.Challenge.PaperDragon.Behaviours
{
    public class HangedObjectSpawner : MonoBehaviour
    {
        public List<HangedObject> HangedObjectPrefabs;
        public GameObject HangedObjectLink;

        public PlayRandomSound Sound;

        ChainedHook[] _chainedHooks = System.Array.Empty<ChainedHook>();

        public void Awake()
        {
            _chainedHooks = GetComponentsInChildren<ChainedHook>();
        }

        public void SpawnPair()
        {
            var left = new List<ChainedHook>();
            var right = new List<ChainedHook>();
            foreach (var hook in _chainedHooks)
            {
                if (hook.IsSpawned() == false)
                {
                    if (hook.Left)
                        left.Add(hook);
                    else
                        right.Add(hook);
                }
            }

            // If either side has no free hook, nothing spawns and no sound plays, so hooks fill
            // only in pairs.
            if (left.Count == 0 || right.Count == 0)
                return;

            var leftHook = left.PickRandom();
            var rightHook = right.PickRandom();

            var leftObject = leftHook.Spawn(HangedObjectPrefabs.PickRandom());
            var rightObject = rightHook.Spawn(HangedObjectPrefabs.PickRandom());

            // Pairing has to come before Animate, which calls Activate and then AddLink on the
            // left object.
            leftObject.PairTo(rightObject);
            rightObject.PairTo(leftObject);

            leftHook.Animate(leftObject);
            rightHook.Animate(rightObject);

            Sound.Play();
        }
    }
}
