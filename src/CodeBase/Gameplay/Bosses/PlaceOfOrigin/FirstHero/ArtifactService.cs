/*
 * Tracks the first hero boss's three on-hero artifact objects and drives how they look: hiding and
 * showing them through an animator bool, playing a destruct trigger before a timed self-destruct,
 * floating durability-loss numbers, and spawning a resolving copy after a delay.
 * FirstHeroArtifacts calls Initialize with itself when it starts, and calls SpawnArtifacts when
 * its parent enters battle. Both calls must happen before the lookup methods are used, because
 * GetArtifact searches _activeArtifacts and StartResolve reads _resolvingPrefabs. ResetAll drops
 * both collections and the module reference. After that, SpawnBrokenSword and
 * CreateResistanceEffects do nothing, because they check that reference first.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers;
using CodeBase.View.Components.BossStuff;
using Common;
using Common.Extensions;
using Mechanics;
using UnityEngine;
using View.SceneText;
using Zenject;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    public class ArtifactService : ControllerBase
    {
        /// <summary>
        /// Parent transform that StartResolve passes to Instantiate for each resolving prefab.
        /// </summary>
        public Transform ResolvePoint;

        private FirstHeroArtifacts _firstHeroArtifacts;
        /// <summary>
        /// On-hero instances created by SpawnArtifacts and searched by ArtifactId. Destroy removes
        /// an entry, so later lookups for that id return null.
        /// </summary>
        private List<FirstHeroArtifactBehaviour> _activeArtifacts;
        /// <summary>
        /// Maps each of the three artifact ids to the ResolvingPrefab of its config. The map is
        /// filled in Initialize and used in StartResolve.
        /// </summary>
        private GabbyDictionary<FirstHeroArtifactId, FirstHeroArtifactBehaviour> _resolvingPrefabs;
        private SceneTextMaker _sceneText;

        /// <summary>
        /// Both hashes are computed once per instance, so the animator calls below pass ints
        /// instead of parameter names.
        /// </summary>
        private int _isHiddenHash = Animator.StringToHash("isHidden");
        private int _destructedHash = Animator.StringToHash("destructed");
        /// <summary>
        /// Delay handed to Delay.WithCoroutineFor between hiding the on-hero artifact and spawning
        /// its resolving copy.
        /// </summary>
        public float ResolveSpawnDelay = 1;

        [Inject]
        void Construct(SceneTextMaker sceneText)
        {
            _sceneText = sceneText;
        }

        public void Initialize(FirstHeroArtifacts artifacts)
        {
            _firstHeroArtifacts = artifacts;

            // Builds the resolving-prefab map by calling GetConfig on the module, which reads the
            // module's config dictionary. That dictionary is built when the module is injected, so
            // it must exist before this call.
            _resolvingPrefabs = new GabbyDictionary<FirstHeroArtifactId, FirstHeroArtifactBehaviour>
            {
                [FirstHeroArtifactId.CrystalSword] =
                    _firstHeroArtifacts.GetConfig(FirstHeroArtifactId.CrystalSword).ResolvingPrefab,
                [FirstHeroArtifactId.ParryShield] =
                    _firstHeroArtifacts.GetConfig(FirstHeroArtifactId.ParryShield).ResolvingPrefab,
                [FirstHeroArtifactId.ElementResistance] = _firstHeroArtifacts.GetConfig(FirstHeroArtifactId.ElementResistance).ResolvingPrefab,
            };
        }

        public void SpawnArtifacts()
        {
            // Each call builds a new list. Each OnHeroPrefab is instantiated with its matching
            // spawn transform: the amulet spawn for ElementResistance, the sword spawn for
            // CrystalSword and the shield spawn for ParryShield.
            _activeArtifacts = new List<FirstHeroArtifactBehaviour>
            {
                _firstHeroArtifacts
                    .GetConfig(FirstHeroArtifactId.ElementResistance)
                    .OnHeroPrefab
                    .Instantiate(
                        _firstHeroArtifacts.AmuletSpawn
                    ),
                _firstHeroArtifacts
                    .GetConfig(FirstHeroArtifactId.CrystalSword)
                    .OnHeroPrefab
                    .Instantiate(
                        _firstHeroArtifacts.SwordSpawn
                    ),
                _firstHeroArtifacts
                    .GetConfig(FirstHeroArtifactId.ParryShield)
                    .OnHeroPrefab
                    .Instantiate(
                        _firstHeroArtifacts.ShieldSpawn
                    ),
            };
        }

        public void StartResolve(FirstHeroArtifactId artifactId)
        {
            // The on-hero object is hidden right away, and the resolving copy appears only after
            // ResolveSpawnDelay.
            Hide(artifactId);

            Delay.WithCoroutineFor(ResolveSpawnDelay, _firstHeroArtifacts, () =>
            {
                // When the delay ends, the resolving prefab for this id is instantiated at
                // ResolvePoint and given a BossDependantGameObject component.
                _resolvingPrefabs[artifactId]
                    .Instantiate(ResolvePoint)
                    .With(x =>
                        x.AddComponent<BossDependantGameObject>()
                            .With(o =>
                            {
                                // The module's Parent is read when the delayed action runs, not
                                // when StartResolve is called.
                                o.Parent = _firstHeroArtifacts.Parent;
                            })
                    );
            });
        }

        public void Hide(FirstHeroArtifactId artifactId)
        {
            var artifact = GetArtifact(artifactId);

            // GetArtifact returns null for an id with no active artifact, so this check also
            // covers artifacts already removed by Destroy.
            if (!artifact.IsDestroyedOrNull())
                artifact.Animator.SetBool(_isHiddenHash, true);
        }

        public void Show(FirstHeroArtifactId artifactId)
        {
            var artifact = GetArtifact(artifactId);

            if (!artifact.IsDestroyedOrNull())
                artifact.Animator.SetBool(_isHiddenHash, false);
        }

        public void Destroy(FirstHeroArtifactId artifactId)
        {
            var artifact = GetArtifact(artifactId);

            if (!artifact.IsDestroyedOrNull())
            {
                // The entry is removed before the destruct animation plays. Later Hide, Show and
                // ShowDurabilityLoss calls for this id then skip it, while the object stays
                // visible until SelfDestruct fires with fuse time 6.
                _activeArtifacts.Remove(artifact);
                artifact.Animator.SetTrigger(_destructedHash);
                artifact
                    .gameObject.AddComponent<SelfDestruct>()
                    .With(x => x.SetFuseTime(6));
            }
        }

        public void ShowDurabilityLoss(FirstHeroArtifactId artifactId, float value)
        {
            var artifact = GetArtifact(artifactId);

            // The format " 0" rounds to a whole number after a literal space, so a value of 2.6
            // becomes "- 3 ". The last argument is 72 when SceneTextMaker.IsChina() is true and 80
            // otherwise.
            if (!artifact.IsDestroyedOrNull())
                _sceneText.CombatMessage(
                    artifact.transform.position,
                    $"-{value: 0} ", 
                    Color.red, SceneTextMaker.IsChina() ? 72 : 80);
        }

        public void SpawnBrokenSword(Vector3 worldPosition)
        {
            // This Unity object check fails once ResetAll has nulled the module or the module has
            // been destroyed, so no broken sword is spawned then.
            if (_firstHeroArtifacts)
            {
                _firstHeroArtifacts.BrokenSwordPrefab.Instantiate(worldPosition, Quaternion.identity);
            }
        }

        public FirstHeroArtifactConfig ConfigFor(FirstHeroArtifactId artifactId)
        {
            // Forwards to the module's config dictionary, so it needs Initialize to have run.
            return _firstHeroArtifacts.GetConfig(artifactId);
        }

        public void CreateResistanceEffects(float resistance, int artifactId)
        {
            if (_firstHeroArtifacts)
            {
                _firstHeroArtifacts.CreateResistanceEffects(resistance, artifactId);
            }
        }

        public FirstHeroArtifactBehaviour GetArtifact(FirstHeroArtifactId artifactId)
        {
            // Returns the first instance with this id, or null when none is in the list.
            return _activeArtifacts.Find(x => x.ArtifactId == artifactId);
        }

        public void ResetAll()
        {
            // The null-conditional calls let ResetAll run even if Initialize or SpawnArtifacts
            // never ran.
            _activeArtifacts?.Clear();
            _resolvingPrefabs?.Clear();
            _firstHeroArtifacts = null;
        }
    }
}
