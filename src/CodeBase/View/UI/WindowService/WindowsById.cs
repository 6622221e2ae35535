/*
 * An asset that maps each window type id to its prefab. It derives from SerializedScriptableObject
 * so the dictionary can be serialized.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace CodeBase.View.UI.WindowService
{
    [CreateAssetMenu(menuName = "Greedventory/Windows Data")]
    public class WindowsById : SerializedScriptableObject
    {
        public Dictionary<WindowTypeId, BaseWindow> Windows;
    }
}
