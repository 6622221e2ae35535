/*
 * A MonoBehaviour that groups its serialized DurabilityCost entries by Spender during Awake.
 * DataBySpender can then return all costs for one spender in serialized order.
 */
using System.Collections.Generic;
using Gameplay.EffectProcessing.Items.ItemAscension;
using UnityEngine;

namespace CodeBase.Gameplay.Mechanics.Items.Durability
{
    public class DurabilityPriceList : MonoBehaviour
    {
        public DurabilityCost[] Data = new DurabilityCost[0];

        private readonly Dictionary<ItemDurabilitySpender, List<DurabilityCost>> _dataBySpender = new();

        private void Awake()
        {
            foreach (var cost in Data)
            {
                if (_dataBySpender.TryGetValue(cost.Spender, out var list))
                    list.Add(cost);
                else
                    _dataBySpender.Add(cost.Spender, new List<DurabilityCost>() {cost});
            }
        }

        /// <summary>
        /// Returns null, not an empty list, for an unknown spender or before Awake has run. The
        /// list returned is the cached one itself, so changing it changes later lookups.
        /// </summary>
        public List<DurabilityCost> DataBySpender(ItemDurabilitySpender spender) =>
            _dataBySpender.TryGetValue(spender, out var result) ? result : null;
    }
}
