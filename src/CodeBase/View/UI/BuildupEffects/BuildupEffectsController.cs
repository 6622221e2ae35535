/*
 * Display rows are keyed by effect id in _currentBuildups. AddOrUpdateBuildup creates a row on the
 * first call for an id and afterwards only refreshes its values, while RemoveBuildup destroys it.
 * Construct must have run before the first add, since icons for new rows come from the injected
 * config.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers;
using CodeBase.View.UI.StatusEffects;
using Mechanics;
using UnityEngine;
using Zenject;

namespace CodeBase.View.UI.BuildupEffects
{
    /// <summary>
    /// Keeps one StatusEffectDisplay per buildup effect id under EffectsRoot, filled by buildup over
    /// its max.
    /// </summary>
    public class BuildupEffectsController : ControllerBase
    {
        public Transform EffectsRoot;
        public StatusEffectDisplay BuildupDisplayPrefab;
        public StatusEffectInfoDisplay StatusEffectInfoDisplay;

        private global::StaticData.Data.StatusEffectIconsConfig _iconsConfig;
        /// <summary>
        /// An entry is added together with its display and removed when that display is destroyed.
        /// </summary>
        private readonly Dictionary<int, StatusEffectDisplay> _currentBuildups = new();

        [Inject]
        private void Construct(global::StaticData.Data.StatusEffectIconsConfig iconsConfig)
        {
            _iconsConfig = iconsConfig;
        }

        public void AddOrUpdateBuildup(int effectId, EffectTypeId prototype, Element element, float max, float current)
        {
            if (!_currentBuildups.TryGetValue(effectId, out StatusEffectDisplay display))
            {
                // Element, icon and prototype are set only here, so later calls for the same id
                // with a different prototype or element keep the first ones.
                display = Instantiate(BuildupDisplayPrefab, EffectsRoot);
                display.SetEffect(effectId, element, GetIcon(prototype), prototype);
                display.StatusEffectInfoDisplay = StatusEffectInfoDisplay;
                _currentBuildups.Add(effectId, display);
            }

            display.UpdateValue(max, current);
        }

        public void RemoveBuildup(int effectId)
        {
            // Removing an id that has no display does nothing.
            if (_currentBuildups.Remove(effectId, out StatusEffectDisplay display))
                display.Destroy();
        }

        /// <summary>
        /// A type without its own small icon falls back to the None icon; if None is missing too,
        /// the dictionary indexer throws KeyNotFoundException.
        /// </summary>
        private Sprite GetIcon(EffectTypeId prototype) =>
            _iconsConfig.SmallIcons.ContainsKey(prototype) ? _iconsConfig.SmallIcons[prototype] : _iconsConfig.SmallIcons[EffectTypeId.None];
    }
}
