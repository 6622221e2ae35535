/*
 * Shows each icon group whose item type is in the given list and hides the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mechanics;
using UnityEngine;

namespace CodeBase.View.Controllers.ConstrainedContainer
{
    public class ConstrainedIcons : MonoBehaviour
    {
        public List<IconsType> IconsTypes;

        public void Set(List<ItemType> itemTypes)
        {
            // An empty list leaves every icon as it was instead of hiding them all.
            if (!itemTypes.Any())
            {
                return;
            }
            
            foreach (IconsType iconsType in IconsTypes)
            {
                iconsType.Icons.SetActive(itemTypes.Contains(iconsType.Type));
            }
        }
    }

    /// <summary>
    /// Pairs an item type with its icon object in the inspector list.
    /// </summary>
    [Serializable]
    public class IconsType
    {
        public ItemType Type;
        public GameObject Icons;
    }
}
