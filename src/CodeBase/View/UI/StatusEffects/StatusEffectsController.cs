/*
 * Keeps the row of status effect icons in sync with effects reported by integer id. Each id maps
 * to one StatusEffectDisplay instantiated under EffectsRoot, and every display gets the same
 * StatusEffectInfoDisplay for its hover text. Icons come from the injected config, and
 * per-category overrides take priority over the per-type icon.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers;
using CodeBase.StaticData.Data;
using CodeBase.StaticData.Repositories.Effects;
using Mechanics;
using UnityEngine;
using Zenject;
using Object = UnityEngine.Object;

namespace CodeBase.View.UI.StatusEffects
{
    public class StatusEffectsController : ControllerBase
    {
        public Transform EffectsRoot;
        public StatusEffectDisplay StatusDisplayPrefab;
        public StatusEffectInfoDisplay StatusEffectInfoDisplay;
        
        private global::StaticData.Data.StatusEffectIconsConfig _iconsConfig;
        /// <summary>
        /// One display per effect id.
        /// </summary>
        private readonly Dictionary<int, StatusEffectDisplay> _currentEffects = new();

        [Inject]
        private void Construct(global::StaticData.Data.StatusEffectIconsConfig iconsConfig)
        {    
            _iconsConfig = iconsConfig;
        }

        /// <summary>
        /// An id that is already present makes Dictionary.Add throw; the AddOrUpdate methods check
        /// the key first.
        /// </summary>
        public void AddEffect(int effectId, EffectTypeId effectTypeId, Element element, float max, float current, EffectCategory category)
        {
            StatusEffectDisplay statusDisplay = Instantiate(StatusDisplayPrefab, EffectsRoot);
            Sprite icon = GetStatusIcon(effectTypeId, category);
            statusDisplay.SetEffect(effectId, element, icon, effectTypeId);
            statusDisplay.UpdateValue(max, current);
            statusDisplay.StatusEffectInfoDisplay = StatusEffectInfoDisplay;
            _currentEffects.Add(effectId, statusDisplay);
        }

        public void UpdateEffect(int effectId, float max, float current)
        {
            if (_currentEffects.TryGetValue(effectId, out StatusEffectDisplay display))
            {
                display.UpdateValue(max, current);
                return;
            }

            // An unknown id only logs an error; unlike AddOrUpdateEffect, no display is created.
            Debug.LogError($"No status effect with id {effectId} to update in StatusEffectsController");
        }

        public void AddOrUpdateEffect(int effectId, EffectTypeId effect, Element element, float max, float current, EffectCategory category)
        {
            if (_currentEffects.ContainsKey(effectId))
            {
                _currentEffects[effectId].UpdateValue(max, current);
            }
            else
            {
                AddEffect(effectId, effect, element, max, current, category);
            }
        }

        /// <summary>
        /// Effects without a max or current are drawn as a full bar by passing 1 for both, which
        /// gives a fillAmount of 1.
        /// </summary>
        public void AddOrUpdatePermanentEffect(int effectId, EffectTypeId effect, Element element, EffectCategory category)
        {
            if (_currentEffects.ContainsKey(effectId))
            {
                _currentEffects[effectId].UpdateValue(1, 1);
            }
            else
            {
                AddEffect(effectId, effect, element, 1, 1, category);
            }
        }

        public void RemoveEffect(int effectId)
        {
            // Removing an id that is not shown does nothing.
            if (!_currentEffects.ContainsKey(effectId))
            {
                return;
            }

            StatusEffectDisplay statusDisplay = _currentEffects[effectId];
            // Removed from the map before the display is destroyed, so later updates for this id
            // report it as missing.
            _currentEffects.Remove(effectId);
            statusDisplay.Destroy();
        }

        private Sprite GetStatusIcon(EffectTypeId effectTypeId, EffectCategory effectCategory)
        {
            // Lookup order is a category override for this effect type, then the type's small
            // icon, then the icon for EffectTypeId.None. For example, a type with overrides but
            // none for the given category falls through to SmallIcons. If neither the type nor
            // None is in SmallIcons, the indexer throws KeyNotFoundException.
            if (_iconsConfig.CategoryOverrides != null && _iconsConfig.CategoryOverrides.TryGetValue(effectTypeId, out List<CategoryIcon> statusIcons))
            {
                CategoryIcon icon = statusIcons.Find(x => x.Category == effectCategory);

                if (icon != null)
                {
                    return icon.Icon;
                }
            }

            return _iconsConfig.SmallIcons.ContainsKey(effectTypeId) ? _iconsConfig.SmallIcons[effectTypeId] : _iconsConfig.SmallIcons[EffectTypeId.None];
        }
    }
}
