/*
 * Loads every WikiEntryConfig asset under Resources/Data/Wiki once, at construction, and serves
 * them by WikiId from a dictionary.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Wiki;
using UnityEngine;

namespace Assets.CodeBase.StaticData.Repositories
{
    public class WikiRepository
    {
        public const string WikiConfigsPath = "Data/Wiki/";
        
        private readonly Dictionary<WikiId, WikiEntryConfig> _wikiEntryConfigs = new();

        public WikiRepository()
        {
            LoadConfigs();
        }

        public WikiEntryConfig GetById(WikiId wikiId)
        {
            if (_wikiEntryConfigs.TryGetValue(wikiId, out var wikiEntryConfig))
                return wikiEntryConfig;
            // A missing id throws instead of returning null, and the message names the id.
            throw new KeyNotFoundException($"Wiki config not found for {wikiId}");
        }
        
        private void LoadConfigs()
        {
            var wikiConfigs = Resources.LoadAll<WikiEntryConfig>(WikiConfigsPath);
            foreach (var wikiConfig in wikiConfigs)
            {
                // Dictionary.Add throws on a duplicate Id, so two assets that share an id make
                // construction fail.
                _wikiEntryConfigs.Add(wikiConfig.Id, wikiConfig);
            }
        }
    }
}
