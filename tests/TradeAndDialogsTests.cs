using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.ItemContainers;
using Assets.CodeBase.View.Core.Selection;
using Assets.CodeBase.Data;
using Data.Services;
using CodeBase.Gameplay.Mechanics;
using Mechanics;
using Data.Trade;
using Infrastructure.Identifiers;
using Infrastructure.States.GameplayStates;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using View.Controllers.Items;
using View.Controllers.Locations;
using View.Controllers.Map;
using Assets.CodeBase.View.Controllers.Locations;
using View.Controllers.Items.Trade;
using Xunit;

namespace Game.Tests
{
    public class TradeAndDialogsTests
    {
        /// <summary>The item icon prefab as the inspector holds it: an ItemGameObject with its fields filled.</summary>
        private static void ItemIconPrefab()
        {
            _ = Location.Container;
            if (ItemGameCache.Instance.ItemGoPref.GetComponent<ItemGameObject>())
                return;
            var holder = new GameObject("Prefabs");
            holder.SetActive(false);
            var icon = new GameObject("ItemGo");
            icon.transform.SetParent(holder.transform);
            Fill(icon.AddComponent<ItemGameObject>(), 3);
            ItemGameCache.Instance.ItemGoPref = icon;
        }

        /// <summary>A room of the location with a floor and one door, as the scene holds it, placed at x.</summary>
        private static Room PlacedRoom(float x, out Door door)
        {
            _ = Location.Container;
            var room = new GameObject("Room");
            room.SetActive(false);
            room.transform.position = new Vector3(x, 0);
            room.AddComponent<UniqueId>().GenerateNewId();
            Fill(room.AddComponent<Room>(), 2);
            new GameObject("Floor", typeof(BoxCollider2D), typeof(Floor)).transform.SetParent(room.transform, false);
            var doorObject = new GameObject("Door");
            doorObject.transform.SetParent(room.transform, false);
            doorObject.AddComponent<UniqueId>().GenerateNewId();
            door = doorObject.AddComponent<Door>();
            Fill(door, 2);
            foreach (Door placeholder in doorObject.GetComponentsInChildren<Door>(true))
                if (placeholder != door)
                    Object.DestroyImmediate(placeholder.gameObject); // its exit's placeholder is no door of the room
            door.UniqueId = doorObject.GetComponent<UniqueId>();
            room.SetActive(true);
            return room.GetComponent<Room>();
        }

        /// <summary>A UI prefab of T as the inspector holds it: under a switched-off holder, on a RectTransform, its fields filled.</summary>
        private static T UiPrefab<T>() where T : Component
        {
            var holder = new GameObject("Prefabs");
            holder.SetActive(false);
            var prefab = new GameObject(typeof(T).Name);
            prefab.transform.SetParent(holder.transform);
            prefab.AddComponent(typeof(RectTransform));
            T component = prefab.AddComponent<T>();
            Fill(component, 2);
            return component;
        }

        private static void Fill(Component component, int depth) =>
            typeof(Start.Host).GetMethod("FillInspectorFields", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { component, depth });

        [Fact]
        public void MapIsBuiltFromTheRoomsAndDoorsAndOpensInMapState()
        {
            var location = Location.Resolve<LocationContainer>();
            var states = Location.Resolve<GameplayStateMachine>();
            MapView map = Location.Resolve<MapView>();
            Room[] rooms = location.Rooms;
            location.Rooms = new[] { PlacedRoom(0, out Door door), PlacedRoom(30, out Door exit) };
            location.DoorsSchema.DoorExitByGuid[door.UniqueId.Id] = exit.UniqueId.Id;
            location.DoorsSchema.DoorExitByGuid[exit.UniqueId.Id] = door.UniqueId.Id;

            MapBuilder builder = Location.Resolve<MapBuilder>();
            (builder.RoomPref, builder.DoorPref, builder.LinePref, builder.EntrancePref) = (UiPrefab<MapRoom>(), UiPrefab<MapDoor>(), UiPrefab<MapLine>(), UiPrefab<Image>());

            map.BuildMap();
            states.Enter<MapState>();
            Location.RunFrames(1);

            Assert.True(map.gameObject.activeSelf);
            Assert.Equal(2, map.MapArea.GetComponentsInChildren<MapRoom>(true).Length);
            Assert.False(Assert.Single(map.MapArea.GetComponentsInChildren<MapLine>(true)).gameObject.activeSelf); // shown once both doors are seen
            states.Enter<PlayingState>();
            Assert.False(map.gameObject.activeSelf);
            location.DoorsSchema.DoorExitByGuid.Remove(door.UniqueId.Id);
            location.DoorsSchema.DoorExitByGuid.Remove(exit.UniqueId.Id);
            foreach (Room room in location.Rooms)
                Object.Destroy(room.gameObject);
            location.Rooms = rooms;
        }

        [Fact]
        public void PedestalTakesAnAllowedItemAndKeepsItInTheDungeonsProgress()
        {
            ItemIconPrefab();
            Booted.Resolve<IProgressService>().Progress = Location.Player.GameData;
            var states = Location.Resolve<GameplayStateMachine>();
            var gameObject = new GameObject("Pedestal");
            gameObject.SetActive(false);
            string id = gameObject.AddComponent<UniqueId>().With(x => x.GenerateNewId()).Id;
            ConstrainedInventory pedestal = gameObject.AddComponent<ConstrainedInventory>();
            Fill(pedestal, 2);
            pedestal.Prototypes.Add(ItemPrototypeId.HealingPotionSmall);
            Location.Container.Inject(pedestal);
            gameObject.SetActive(true);
            Item potion = Repo.Items.Get(ItemPrototypeId.HealingPotionSmall);

            pedestal.Open();
            Assert.Equal(typeof(ConstrainedContainerState), states.ActiveStateType);
            Selected.Item = potion;
            Location.Resolve<ConstrainedInventoryView>().OnItemClickAction(null);
            states.Enter<PlayingState>();
            Location.Resolve<IProgressService>().CollectProgress();
            Object.Destroy(gameObject);

            Assert.Same(potion, Assert.Single(pedestal.Items));
            DungeonState dungeon = Location.Player.GameData.DungeonData.GetDungeonState(Location.Resolve<LocationContainer>().LocationName);
            Assert.Same(potion, Assert.Single(dungeon.ConstrainedInventories[id].Items));
        }

        [Fact]
        public void LevelUpSpendsGoldOnAPrimaryStat()
        {
            _ = Location.Container;
            Assets.CodeBase.Gameplay.Player player = Location.Player;
            Booted.Resolve<IProgressService>().Progress = player.GameData;
            var levelUp = Booted.Resolve<LevelUpService>();
            player.Inventory.Gold = 100000;
            float strength = player.MainStats[StatsMain.Strength].Base;
            int level = player.Stats.Level;

            int price = levelUp.Reset().NextPrice;
            levelUp.UpStat(StatsMain.Strength).Apply();
            float raised = player.MainStats[StatsMain.Strength].Base;
            int raisedLevel = player.Stats.Level;
            player.MainStats[StatsMain.Strength].Base = strength;
            player.Stats.Level = level;

            Assert.Equal(strength + 1, raised);
            Assert.Equal(level + 1, raisedLevel);
            Assert.Equal(100000 - price, player.Inventory.Gold);
        }

        [Fact]
        public void TraderSellsItsStockBuysBackAndRestocksOnANewProgressLevel()
        {
            ItemIconPrefab();
            var inventory = Location.Resolve<Inventory>();
            Booted.Resolve<IProgressService>().Progress = Location.Player.GameData;
            var states = Location.Resolve<GameplayStateMachine>();
            var gameObject = new GameObject("Trader");
            gameObject.SetActive(false);
            gameObject.AddComponent<UniqueId>().GenerateNewId();
            TraderController trader = gameObject.AddComponent<TraderController>();
            trader._traderConfig = Resources.Load<TraderConfig>("Data/Trade/Trader");
            Location.Container.Inject(trader);
            gameObject.SetActive(true);
            inventory.Gold = 1000;

            trader.ShowTradeWindow();
            Assert.Equal(typeof(TradeState), states.ActiveStateType);
            Item stock = Assert.Single(((ITrader)trader).Items());
            Assert.True(trader.TryBuy(stock));
            Assert.Equal(1000 - stock.Price, inventory.Gold);
            var potion = (Potion)Repo.Items.Get(ItemPrototypeId.HealingPotionSmall).With(x => x.Price = 10);
            potion.Quantity = 3;
            trader.Sell(potion, 2);
            Assert.Equal(1000 - stock.Price + 2 * 5, inventory.Gold);
            Assert.True(Assert.Single(((ITrader)trader).Items()).Buyback);

            Location.Player.GameData.TraderProgressData.CurrentProgressLevel = 1;
            trader.ShowTradeWindow();
            Location.Player.GameData.TraderProgressData.CurrentProgressLevel = 0;
            states.Enter<PlayingState>();
            Object.Destroy(gameObject);
            Assert.Equal((int)ItemPrototypeId.UnclesCuff, Assert.Single(((ITrader)trader).Items()).PrototypeId);
        }
    }
}
