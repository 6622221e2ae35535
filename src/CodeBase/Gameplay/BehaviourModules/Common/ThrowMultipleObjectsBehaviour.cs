/*
 * Spawns one throwable per selected target point and sends each from Origin toward its point.
 * Spawning happens lazily while the returned sequence is enumerated. Targets are either all
 * TargetPoints or, with Randomize, a random pick of Count of them written into a reused list. One
 * randomly chosen throwable keeps its SimpleBomb and detonation fx active, and the others have
 * both switched off.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Infrastructure;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.Gameplay.Projectiles.Views;
using Common;
using Common.Extensions;
using Gameplay.BehaviourModules.Objects.Bombs;
using UnityEngine;
using Random = UnityEngine.Random;

namespace CodeBase.Gameplay.BehaviourModules.Common
{
    public class ThrowMultipleObjectsBehaviour : BehaviourModule
    {
        public Transform Origin;

        public float Speed = 1f;

        public int Count = 3;
        public List<Transform> TargetPoints = new();
        public ThrowableObject ThrowablePrefab;
        public LeanTweenType Ease = LeanTweenType.linear;
        private List<Transform> _cache = new();
        private List<Transform> _selected = new();
        public bool Randomize;

        /// <summary>
        /// Overwrites Speed, ThrowablePrefab and TargetPoints, so later calls to the parameterless
        /// Throw reuse these values.
        /// </summary>
        public IEnumerable<ThrowableObject> Throw(
            ThrowableObject prefab,
            IEnumerable<SpawnPoint> targets,
            float speed = 1f)
        {
            Speed = speed;
            ThrowablePrefab = prefab;
            TargetPoints = targets.Select(x => x.transform).ToList();
            return Throw();
        }

        /// <summary>
        /// This is an iterator. Nothing spawns until the caller enumerates it, and each new
        /// enumeration selects targets and spawns again.
        /// </summary>
        public IEnumerable<ThrowableObject> Throw()
        {
            SelectTargets();
            // The integer overload excludes the upper bound, so exactly one loop index matches.
            // With no selected targets the loop never runs.
            int randomBombIndex = Random.Range(0, _selected.Count);

            for (var i = 0; i < _selected.Count; i++)
            {
                Transform targetPoint = _selected[i];
                ThrowableObject throwable = Injected.Instantiate(ThrowablePrefab);
                bool shouldActivateBomb = i == randomBombIndex;

                ProcessBombComponentsIfNeeded(throwable, shouldActivateBomb);
                throwable.SetWorldPosition(Origin.position);
                throwable.Throw(targetPoint, Speed, Ease);
                throwable.SetProducer(Monster);
                yield return throwable;
            }
        }

        private static void ProcessBombComponentsIfNeeded(ThrowableObject throwable, bool shouldActivateBomb)
        {
            var bomb = throwable.GetComponent<SimpleBomb>();

            // Throwables without a SimpleBomb are thrown unchanged.
            if (!bomb)
                return;

            bomb.enabled = shouldActivateBomb;

            if (bomb.DetonationFx)
                bomb.DetonationFx.gameObject.SetActive(shouldActivateBomb);
        }

        private void SelectTargets()
        {
            if (Randomize)
            {
                PickRandomTargets(_selected);
                return;
            }

            // _selected then refers to the same list object as TargetPoints, not a copy.
            _selected = TargetPoints;
        }

        private void PickRandomTargets(List<Transform> randoms)
        {
            // _cache is refilled from TargetPoints on every call, so the random pick never draws
            // from stale entries.
            _cache.Clear();
            _cache.AddRange(TargetPoints);
            // Draws from _cache into the given list, with Count passed as the number to pick.
            _cache.PickRandomNonAlloc(randoms, Count);
        }
    }
}
