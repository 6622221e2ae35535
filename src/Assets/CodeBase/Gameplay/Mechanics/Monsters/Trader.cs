/*
 * Holds a trader's id, name, price margin (1 by default) and stock, kept as a list of item ids
 * plus a map from LootItem to an int. LootItem defines no equality of its own, so the map matches
 * its keys by reference.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Data;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Assets.CodeBase.StaticData;
using Assets.CodeBase.StaticData.EntityIds;
using Gameplay;
using Gameplay.Mechanics.Items;
using Mechanics;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Assets.CodeBase.Gameplay.Mechanics.Monsters
{
    public class Trader
    {
        public List<int> TradeItemIds { get; set; }
        public Dictionary<LootItem, int> TradeItems { get; set; }

        public int Id;

        public string Name;
        public float Margin;

        public Trader()
        {
            Margin = 1;
            TradeItemIds = new List<int>();
            TradeItems = new Dictionary<LootItem, int>();
        }
    }
}
