/*
 * Design asset for one death tip, holding its id, a fallback text and the localization term used
 * to look up the translated text.
 */
using CodeBase.StaticData;
using Sirenix.Serialization;
using Sirenix.OdinInspector;
using UnityEngine;

namespace CodeBase.Gameplay.DeathTips
{
    [CreateAssetMenu(menuName = "Greedventory/DeathTips entry config")]
    public class DeathTipsEntryConfig : SerializedScriptableObject, IDesign
    {
        public DeathTipsId Id;
        public string Description;
        public string DescriptionTerm;

        public string BuildFullDescriptionTerm()
        {
            // For an id named X, the term becomes "DeathTips/X".
            return "DeathTips/" + Id.ToString();
        }
        
        private void FillDescriptionTerm()
        {
            DescriptionTerm = BuildFullDescriptionTerm();
        }
    }
}
