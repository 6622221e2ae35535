using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using View.Components.NailedPoints;

namespace StaticData.Data
{
    /// <summary>
    /// One actor's nailed points, keyed by sprite sheet name. It is a SerializedScriptableObject so
    /// Odin can serialize the dictionary.
    /// </summary>
    [CreateAssetMenu(fileName = "NailedPointsData", menuName = "Greedventory/Configs/NailedPointsData")]
    public class NailedPointsData : SerializedScriptableObject
    {
        public Dictionary<string, SheetNailedPoints> NailedPointsBySheetName = new Dictionary<string, SheetNailedPoints>();
    }
}
