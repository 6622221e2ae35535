/*
 * Boss module that owns the artifact configs, spawn points and prefabs, and creates the gameplay
 * state for each artifact. When it starts, it hands itself to ArtifactService and subscribes to
 * the parent's battle entry. On battle entry it creates three boss-dependent artifact entities
 * with sequential ids, full durability and fixed rolled values. It links the auto-parry and
 * elemental resistance effects to those ids, then asks ArtifactService to spawn the visible
 * objects and builds the shield parry pool. CleanUp resets the service, clears the pool, destroys
 * the entities and effects, and unsubscribes.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.StaticData.EntityIds;
using Gameplay.Bosses.Midgets;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using StaticData.Repositories.Effects.EffectBuilding;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    public class FirstHeroArtifacts : BehaviourModule
    {
        public Transform SwordSpawn;
        public Transform ShieldSpawn;
        public Transform AmuletSpawn;
        public List<FirstHeroArtifactConfig> ArtifactConfigs;
        public GameObject BrokenSwordPrefab;
        public GameObject ParryShieldParryPrefab;

        /// <summary>
        /// Value that SetupElementResistanceArtifact passes as the starting ChangeElementalResist
        /// effect value.
        /// </summary>
        public float InitialResistance = 0.9f;

        /// <summary>
        /// Prefix increment makes the first id 1. On the first battle entry the ids go to parry
        /// shield 1, element resistance 2 and crystal sword 3, and later entries continue counting
        /// from there.
        /// </summary>
        private int _lastArtifactId = 0;

        private BossEntity _autoParryArtifactEntity;
        private EffectEntity _autoParryEntity;

        private BossEntity _elementResistanceArtifactEntity;
        private EffectEntity _elementalResistEntity;

        private BossEntity _crystalSwordArtifactEntity;
        private Dictionary<FirstHeroArtifactId, FirstHeroArtifactConfig> _configs;
        private ArtifactService _artifactService;

        /// <summary>
        /// Created on battle entry and set back to null in CleanUp, so it is null outside battle.
        /// </summary>
        public ObjectPool<GameObject> ShieldParryPool { get; private set; }

        [Inject]
        void Construct(ArtifactService artifactService)
        {
            _artifactService = artifactService;

            // Built at injection, ahead of OnStart, because Initialize calls GetConfig.
            // ToDictionary throws if two configs share an ArtifactId.
            _configs = ArtifactConfigs.ToDictionary(x => x.ArtifactId, x => x);
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Runs before battle entry, so the service has its resolving prefabs before
            // SpawnArtifacts is called.
            _artifactService.Initialize(this);
            Parent.OnEnteredBattle += EnterBattleAsBoss;
        }

        public FirstHeroArtifactConfig GetConfig(FirstHeroArtifactId artifactId)
        {
            // The dictionary indexer throws KeyNotFoundException for an id with no config.
            return _configs[artifactId];
        }

        public void CreateResistanceEffects(float resistance, int artifactId)
        {
            // Applies ChangeElementalResist from the monster to itself with the given value. It is
            // made permanent with its icon hidden, and the FX path is removed under the
            // hasFxPrefabPath condition. The result is linked to the artifact id so the effect can
            // be matched to its artifact entity.
            _elementalResistEntity = StatusBuilder.ApplyStatus(
                    EffectDescription.FromId(EffectTypeId.ChangeElementalResist), Parent.Monster, Parent.Monster)
                .ReplaceEffectValue(resistance)
                .With(x =>
                {
                    x.isPermanent = true;
                })
                .With(x =>
                {
                    x.isIconHidden = true;
                })
                .Do(x =>
                {
                    x.RemoveFxPrefabPath();
                }, x => x.hasFxPrefabPath)
                .AddArtifactLink(artifactId);
        }

        private void EnterBattleAsBoss()
        {
            // The artifact entities are created before the visible objects are spawned.
            SetupArtifacts();
            _artifactService.SpawnArtifacts();

            // Each pooled object is made from ParryShieldParryPrefab by PoolFactory.InitFromPrefab
            // with this transform.
            ShieldParryPool = new ObjectPool<GameObject>(() =>
            {
                return PoolFactory.InitFromPrefab(ParryShieldParryPrefab, transform);
            }, 3, transform);
        }

        private void SetupArtifacts()
        {
            SetupAutoParryArtifact();
            SetupElementResistanceArtifact();
            SetupCrystalSwordArtifact();
        }

        private void SetupAutoParryArtifact()
        {
            var artifactId = NextArtifactId();

            // Durability starts at the config's MaxDurability and loses DurabilityStepBase per
            // step. The shield's rolled value is 10.
            _autoParryArtifactEntity = CreateBossEntity
                .AsBossDependant()
                .AddArtifactId(artifactId)
                .ReplaceRolledValue(10)
                .AddFirstHeroArtifact(FirstHeroArtifactId.ParryShield)
                .AddArtifactDurability(_configs[FirstHeroArtifactId.ParryShield].MaxDurability)
                .AddArtifactDurabilityStep(_configs[FirstHeroArtifactId.ParryShield].DurabilityStepBase)
                .With(x =>
                {
                    x.isAutoParryArtifact = true;
                });

            // The auto-parry effect goes on the monster itself and is linked by the same artifact
            // id as the shield entity.
            _autoParryEntity = CreateEffectEntity
                .AsEffect(EffectDescription.FromId(EffectTypeId.AutoParry), Parent.Monster, Parent.Monster, asInitiator: false)
                .AddArtifactLink(artifactId);
        }

        private void SetupElementResistanceArtifact()
        {
            var artifactId = NextArtifactId();

            // The element resistance entity starts with rolled value 19 and full durability from
            // its config.
            _elementResistanceArtifactEntity = CreateBossEntity
                .AsBossDependant()
                .AddArtifactId(artifactId)
                .ReplaceRolledValue(19)
                .AddFirstHeroArtifact(FirstHeroArtifactId.ElementResistance)
                .AddArtifactDurability(_configs[FirstHeroArtifactId.ElementResistance].MaxDurability)
                .AddArtifactDurabilityStep(_configs[FirstHeroArtifactId.ElementResistance].DurabilityStepBase)
                .With(x =>
                {
                    x.isElementResistanceArtifact = true;
                });

            // The initial resistance effect is linked to this artifact's id, which is 2 on the
            // first battle entry.
            CreateResistanceEffects(InitialResistance, artifactId);
        }

        private void SetupCrystalSwordArtifact()
        {
            var artifactId = NextArtifactId();

            // The crystal sword entity also starts with rolled value 19. Its rolled value later
            // scales the max-HP reduction.
            _crystalSwordArtifactEntity = CreateBossEntity
                .AsBossDependant()
                .AddArtifactId(artifactId)
                .ReplaceRolledValue(19)
                .AddFirstHeroArtifact(FirstHeroArtifactId.CrystalSword)
                .AddArtifactDurability(_configs[FirstHeroArtifactId.CrystalSword].MaxDurability)
                .AddArtifactDurabilityStep(_configs[FirstHeroArtifactId.CrystalSword].DurabilityStepBase)
                .With(x =>
                {
                    x.isCrystalSwordArtifact = true;
                });
        }

        private int NextArtifactId()
        {
            return ++_lastArtifactId;
        }

        private void CleanUpArtifacts()
        {
            // Entities and effects are destroyed in pairs, matching how they were created.
            _autoParryArtifactEntity.SafeDestroy();
            _autoParryEntity.SafeDestroy();

            _elementResistanceArtifactEntity.SafeDestroy();
            _elementalResistEntity.SafeDestroy();

            _crystalSwordArtifactEntity.SafeDestroy();
        }

        public override void CleanUp()
        {
            // The service is reset first, so its module reference is cleared before the pool and
            // entities go away.
            _artifactService.ResetAll();
            
            ShieldParryPool?.Cleanup();
            ShieldParryPool = null;
            
            base.CleanUp();
            CleanUpArtifacts();

            _configs.Clear();
            // Removes the subscription added in OnStart, so a later battle entry no longer
            // triggers setup.
            Parent.OnEnteredBattle -= EnterBattleAsBoss;
        }
    }
}
