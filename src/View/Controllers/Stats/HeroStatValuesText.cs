/*
 * Formats several main stats into one string: each entry's effective value fills the FormatValue
 * slot at its index, e.g. two stats with "{0} / {1}".
 */
using System.Linq;
using Assets.CodeBase.Model;
using UnityEngine;

namespace View.Controllers.Stats
{
    [RequireComponent(typeof(TMPro.TMP_Text))]
    public class HeroStatValuesText : HeroStatText
    {
        [SerializeField] public Mechanics.StatsMain[] Stats;
        public string FormatValue;

        protected override string GetStatValue(StatsWrapper data)
        {
            var statValues = Stats.Select(stat => (object)data[stat].Effective).ToArray();
            return string.Format(FormatValue, statValues);
        }
    }
}
