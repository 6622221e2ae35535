/*
 * Defines the saved game state: per-dungeon world state, loot records, a Vector3Data position
 * type, and ProgressData, which aggregates all player data. A new ProgressData builds its
 * subsystems in the constructor, then Init must run once to create gear slots and compute starting
 * stats, and Cache must run before the slot-by-type lookup is used, including after loading, since
 * that lookup is not serialized. DungeonState is reached through DungeonData.GetDungeonState and
 * keeps string-keyed flags for objects of one dungeon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Data.Inventory;
using Assets.CodeBase.Data.World;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.Common.Extensions;
using CodeBase.Data;
using CodeBase.Data.Achievements;
using CodeBase.Gameplay.Mechanics;
using CodeBase.StaticData.Data;
using Common.Serialization;
using Data;
using Data.Cooldowns;
using Data.Knowledge;
using Data.Stats;
using Data.Trade;
using StaticData.Data;
using View.Controllers.StageDialogs;

namespace Assets.CodeBase.Data
{
    [Serializable]
    public class DungeonState
    {
        public string Name;

        /// <summary>
        /// Gold drops created at runtime, separate from gold baked into the level, whose pickups
        /// are tracked by id in the next list.
        /// </summary>
        public List<GoldLootData> GoldLoots;
        public List<string> PickedUpBakedGoldIds;

        /// <summary>
        /// Item loot created at runtime; baked loot that was picked up is tracked by id in the
        /// following list.
        /// </summary>
        public List<ItemLootData> ItemLoots;
        public List<string> PickedUpBakedItemLootIds;

        public List<ItemLootData> BakedItemLoot;

        public Dictionary<string, DoorState> DoorStateById;
        public Dictionary<string, bool> ObjectActiveStates;
        public Dictionary<string, bool> PressedButtonsStates;
        public Dictionary<string, int> ObjectIntStates;
        public Dictionary<string, bool> SolvedStates;
        public Dictionary<string, bool> SpawnPointClearedStates;
        public Dictionary<string, CampfireState> CampfireStates;
        public Dictionary<string, DialogActorState> ActorStates;
        /// <summary>
        /// Enemy groups started from dialogs, kept per key so they can be restored.
        /// </summary>
        public Dictionary<string, List<PreservedHostileActor>> ActiveEnemyPacksFromDialog;

        public List<string> DialogsSeen;
        public Dictionary<string, bool> RoomSeen;
        public Dictionary<string, bool> WoundsSeen;
        public Dictionary<string, bool> PortalsSeen;
        public Dictionary<string, ConstrainedInventoryData> ConstrainedInventories;
        public Dictionary<string, bool> TurnedOnStates;

        public Dictionary<string, bool> ActivatedSavePoints;

        public DungeonState(string name)
        {
            Name = name;

            GoldLoots = new List<GoldLootData>();
            PickedUpBakedGoldIds = new List<string>();

            ItemLoots = new List<ItemLootData>();
            PickedUpBakedItemLootIds = new List<string>();

            BakedItemLoot = new List<ItemLootData>();

            DoorStateById = new Dictionary<string, DoorState>();
            ObjectActiveStates = new Dictionary<string, bool>();
            ObjectIntStates = new Dictionary<string, int>();
            SpawnPointClearedStates = new Dictionary<string, bool>();
            CampfireStates = new Dictionary<string, CampfireState>();
            ActorStates = new Dictionary<string, DialogActorState>();
            ActiveEnemyPacksFromDialog = new Dictionary<string, List<PreservedHostileActor>>();
            DialogsSeen = new List<string>();
            RoomSeen = new Dictionary<string, bool>();
            WoundsSeen = new Dictionary<string, bool>();
            PortalsSeen = new Dictionary<string, bool>();
            ConstrainedInventories = new Dictionary<string, ConstrainedInventoryData>();
            TurnedOnStates = new Dictionary<string, bool>();
            SolvedStates = new Dictionary<string, bool>();
            PressedButtonsStates = new Dictionary<string, bool>();
            ActivatedSavePoints = new Dictionary<string, bool>();
        }

        /// <summary>
        /// A spawn point with no recorded entry counts as not cleared.
        /// </summary>
        public bool IsCleared(string id) =>
            SpawnPointClearedStates.TryGetValue(id, out bool cleared) && cleared;

        public void SetCleared(string id, bool cleared) =>
            SpawnPointClearedStates[id] = cleared;

        /// <summary>
        /// A missing id yields a fresh CampfireState that is not stored, so changes to it are lost
        /// unless the caller writes it into CampfireStates.
        /// </summary>
        public CampfireState GetCampfireState(string id)
        {
            if (CampfireStates.TryGetValue(id, out CampfireState state) == false)
                return new CampfireState();

            return state;
        }

        public bool GetDialogSeen(string id) =>
            DialogsSeen.Contains(id);

        /// <summary>
        /// The list is kept free of duplicates so each dialog id appears once.
        /// </summary>
        public void SetDialogSeen(string id)
        {
            if (DialogsSeen.Contains(id))
                return;
            DialogsSeen.Add(id);
        }
    }

    [Serializable]
    public class GoldLootData
    {
        public readonly string Id;
        public readonly int Gold;
        public readonly Vector3Data Position;

        public GoldLootData(string id, int gold, Vector3Data position)
        {
            Id = id;
            Gold = gold;
            Position = position;
        }
    }

    /// <summary>
    /// Immutable record of a loot container: its items, gold, position, lock state, whether it was
    /// already opened, and the key item that opens it.
    /// </summary>
    public class ItemLootData
    {
        public readonly string Id;
        public readonly List<Item> Items;
        public readonly int Gold;
        public readonly Vector3Data Position;
        public readonly bool Locked;
        public readonly bool IsAlreadyOpened;
        public readonly ItemPrototypeId Key;

        public ItemLootData(string id, List<Item> items, int gold, Vector3Data position, bool locked,
            bool isAlreadyOpened, ItemPrototypeId key)
        {
            Id = id;
            Items = items;
            Gold = gold;
            Position = position;
            Locked = locked;
            IsAlreadyOpened = isAlreadyOpened;
            Key = key;
        }

        /// <summary>
        /// Used when no position is known; Position stays null in this case.
        /// </summary>
        public ItemLootData(string id, List<Item> items, int gold, bool locked,
            bool isAlreadyOpened, ItemPrototypeId key)
        {
            Id = id;
            Items = items;
            Gold = gold;
            Locked = locked;
            IsAlreadyOpened = isAlreadyOpened;
            Key = key;
        }
    }

    /// <summary>
    /// Root of one save, created once per new game and holding every subsystem's data.
    /// </summary>
    public class ProgressData
    {
        /// <summary>
        /// Assigned a new Guid in the constructor, so each new progress gets its own id.
        /// </summary>
        public Guid Id;
        
        public GearData GearData;
        public StatsData StatsData;
        /// <summary>
        /// Snapshot of stats taken at the end of Init; null until Init runs.
        /// </summary>
        public StatsData InitialStatsData;
        public CooldownData CooldownData;
        public InventoryData InventoryData;
        public DungeonData DungeonData;
        public KnowledgeData KnowledgeData;
        public TraderProgressData TraderProgressData = new TraderProgressData();
        public WorldData World;
        public BattleData Battles;
        public global::Data.Stats.State State;
        public EntityData EntityData;
        public GameIdentifiersData GameIdentifiersData;
        public AchievementsData AchievementsData;
        public GoldenPouringData GoldenPouringData = new GoldenPouringData();
        public QuestData QuestData;
        public WikiData WikiData;
        public ProfileData ProfileData;

        public int SessionNumber;
        public string Profile;
        public ProgressDataVersion Version;


        /// <summary>
        /// Builds each subsystem and sets the version to v1_0_2; gear slots and stats are not ready
        /// until Init is called.
        /// </summary>
        public ProgressData(string startLevel, HeroStaminaConfig heroStaminaConfig)
        {
            GearData = new GearData();
            StatsData = new StatsData(heroStaminaConfig);
            CooldownData = new CooldownData();
            InventoryData = new InventoryData();
            DungeonData = new DungeonData();
            KnowledgeData = new KnowledgeData();
            Battles = new BattleData();
            World = new WorldData(startLevel);
            EntityData = new EntityData();
            GameIdentifiersData = new GameIdentifiersData();
            AchievementsData = new AchievementsData();
            QuestData = new QuestData();
            WikiData = new WikiData();
            ProfileData = new ProfileData();
            State = new global::Data.Stats.State();
            Version = ProgressDataVersion.v1_0_2;

            Id = Guid.NewGuid();
        }

        /// <summary>
        /// Order matters: the calculator receives a copy of StatsData taken before StatsData.Init,
        /// then the recalculated secondary stats are copied onto the base of the initialized stats,
        /// and only afterwards is InitialStatsData captured so it includes them.
        /// </summary>
        public void Init(PrimaryStatsConfig primaryStatsConfig)
        {
            GearData.Init();
            SecondaryStatsCalculator secondaryStatsCalculator = new SecondaryStatsCalculator(primaryStatsConfig, StatsData.OdinClone());
            StatsData.Init(primaryStatsConfig);
            StatsData.Stats.TransferBaseFrom(secondaryStatsCalculator.RecalculateSecondaryStats(StatsData.Stats));
            InitialStatsData = StatsData.OdinClone();
        }

        /// <summary>
        /// Rebuilds the gear slot lookup, which is not serialized and so is empty after loading
        /// until this runs.
        /// </summary>
        public void Cache()
        {
            GearData.Cache();
        }
    }

    [Serializable]
    public class Vector3Data
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3Data(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// Allows creating an instance without arguments; all components are then 0.
        /// </summary>
        public Vector3Data()
        {
        }
    }
}
