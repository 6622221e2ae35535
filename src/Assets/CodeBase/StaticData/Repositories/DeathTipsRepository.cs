/*
 * Loads each DeathTipsEntryConfig asset under the Resources path Data/DeathTips/ in the
 * constructor and keys it by its own Id, one asset per entry.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.DeathTips;
using UnityEngine;

namespace Assets.CodeBase.StaticData.Repositories
{
    public class DeathTipsRepository
    {
        public const string DeathTipsConfigsPath = "Data/DeathTips/";

        private readonly Dictionary<DeathTipsId, DeathTipsEntryConfig> _deathTipsEntryConfigs = new();

        public DeathTipsRepository()
        {
            LoadConfigs();
        }

        /// <summary>
        /// Returns null for an id that has no config; the caller treats that as a data error.
        /// </summary>
        public DeathTipsEntryConfig GetById(DeathTipsId deathTipsId)
        {
            // TryGetValue leaves the out variable at default on a miss, which is how null reaches
            // the caller without an exception.
            _deathTipsEntryConfigs.TryGetValue(deathTipsId, out var deathTipsEntryConfig);
            return deathTipsEntryConfig;
        }

        private void LoadConfigs()
        {
            var deathTipsConfigs = Resources.LoadAll<DeathTipsEntryConfig>(DeathTipsConfigsPath);
            // Two assets with the same Id make Add throw and stop construction.
            foreach (var deathTipsConfig in deathTipsConfigs)
                _deathTipsEntryConfigs.Add(deathTipsConfig.Id, deathTipsConfig);
        }
    }
}
