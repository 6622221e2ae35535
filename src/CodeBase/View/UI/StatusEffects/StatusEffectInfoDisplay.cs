/*
 * Shared panel whose Name text is filled in by the hovered status effect display.
 */
using TMPro;
using UnityEngine;

namespace CodeBase.View.UI.StatusEffects
{
    public class StatusEffectInfoDisplay : MonoBehaviour
    {
        public TextMeshProUGUI Name;
    }
}
