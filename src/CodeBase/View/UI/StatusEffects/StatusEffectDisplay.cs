/*
 * Shows one status effect as an icon with a fill bar tinted by element, and shows or hides a
 * shared name panel while the pointer is over it. StatusEffectsController creates each display,
 * hands it the shared StatusEffectInfoDisplay, and drives SetEffect and UpdateValue. Pointer
 * events arrive through ViewPointerWatcher subscriptions made in Start and removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Mechanics;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using View.Controllers.Items;

namespace CodeBase.View.UI.StatusEffects
{
    /// <summary>
    /// One entry of the element-to-colour table filled in the inspector.
    /// </summary>
    [Serializable]
    public class ColorByElement
    {
        public Element Element;
        public Color Color;
    }

    public class StatusEffectDisplay : MonoBehaviour
    {
        public List<ColorByElement> ColorsByElement;
        public Image Icon;
        public Image ProgressFill;
        public ViewPointerWatcher PointerWatcher;

        /// <summary>
        /// True while this display has the shared panel shown, so destroying it under the pointer
        /// hides the panel instead of leaving it open.
        /// </summary>
        private bool _activatedInfo;
        private EffectTypeId _effectTypeId;
        public StatusEffectInfoDisplay StatusEffectInfoDisplay { get; set; }
        public int Id { get; private set; }

        private void Start()
        {
            PointerWatcher.PointerOnEnter += OnPointerEnter;
            PointerWatcher.PointerOnExit += OnPointerExit;
        }

        private void OnDestroy()
        {
            PointerWatcher.PointerOnEnter -= OnPointerEnter;
            PointerWatcher.PointerOnExit -= OnPointerExit;

            if (_activatedInfo)
            {
                StatusEffectInfoDisplay.gameObject.SetActive(false);
            }
        }

        private void OnPointerEnter(PointerEventData eventData)
        {
            _activatedInfo = true;
            StatusEffectInfoDisplay.Name.text = ("StatusEffects/" + EffectIdKey()).LocalizeOrWarnAndUseTerm();
            StatusEffectInfoDisplay.gameObject.SetActive(true);
        }

        /// <summary>
        /// Chooses the localization key suffix. ChangeEffectiveArmorPercentage shares the
        /// ChangeArmorPercentage text, and both Raven shield types share ChangeElementalResist. Any
        /// other type uses its own name.
        /// </summary>
        private string EffectIdKey()
        {
            if (_effectTypeId == EffectTypeId.ChangeEffectiveArmorPercentage)
            {
                return EffectTypeId.ChangeArmorPercentage.ToString();
            }

            if (_effectTypeId == EffectTypeId.RavenShieldStatus || _effectTypeId == EffectTypeId.RavenShield)
            {
                return EffectTypeId.ChangeElementalResist.ToString();
            }
            
            return _effectTypeId.ToString();
        }

        private void OnPointerExit(PointerEventData eventData)
        {
            _activatedInfo = false;
            StatusEffectInfoDisplay.gameObject.SetActive(false);
        }

        public void SetEffect(int effectId, Element element, Sprite icon, EffectTypeId effectTypeId)
        {
            Id = effectId;
            _effectTypeId = effectTypeId;
            ColorByElement colorByElement = ColorsByElement.FirstOrDefault(x => x.Element == element);
            // Falls back to the Element.Unknown entry when no entry matches, so the list needs an
            // Unknown entry; otherwise Find returns null and reading Color throws.
            ProgressFill.color = colorByElement != null ? colorByElement.Color : ColorsByElement.Find(x => x.Element == Element.Unknown).Color;
            Icon.sprite = icon;
        }

        /// <summary>
        /// The fill is the ratio current / max; for example, current 3 and max 12 give 0.25.
        /// </summary>
        public void UpdateValue(float max, float current)
        {
            ProgressFill.fillAmount = current / max;
        }
    }
}
