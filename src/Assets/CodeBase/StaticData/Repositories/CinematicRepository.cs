/*
 * Loads every CinematicsConfig asset under the Resources path Data/Cinematics/ once, in the
 * constructor, and indexes all their entries by CinematicId.
 */
using System.Collections.Generic;
using Assets.CodeBase.Data.World;
using CodeBase.View.UI.Cinematics;
using UnityEngine;

namespace Assets.CodeBase.StaticData.Repositories
{
    public class CinematicRepository
    {
        public const string CinematicConfigsPath = "Data/Cinematics/";

        private readonly Dictionary<CinematicId, CinematicEntryConfig> _cinematicEntryConfigs = new();

        public CinematicRepository()
        {
            LoadConfigs();
        }

        /// <summary>
        /// Indexer lookup: an id no asset lists throws KeyNotFoundException.
        /// </summary>
        public CinematicEntryConfig GetById(CinematicId cinematicId) =>
            _cinematicEntryConfigs[cinematicId];

        private void LoadConfigs()
        {
            // Dictionary.Add throws on a repeated id, within one asset or across two, so
            // construction fails.
            foreach (var cinematicsConfig in Resources.LoadAll<CinematicsConfig>(CinematicConfigsPath))
            foreach (var cinematicEntryConfig in cinematicsConfig.Cinematics)
                _cinematicEntryConfigs.Add(cinematicEntryConfig.Id, cinematicEntryConfig);
        }
    }
}
