/*
 * Holds string constants used as keys for scene messages, grouped by blank lines into related
 * sets. Every value shares the same prefix followed by a slash. If a value is renamed or retyped,
 * it stops matching whatever lookup uses it, even though the C# member name stays the same.
 */
namespace CodeBase.View.SceneText
{
    /// <summary>
    /// Being const, these values are copied into each calling assembly at compile time, so changing
    /// one needs those callers rebuilt.
    /// </summary>
    public static class SceneTextKeys
    {
        public const string TooFar = "SceneMessag/TooFar";
        public const string Unlocked = "SceneMessag/Unlocked";
        public const string UnlockedBy = "SceneMessag/UnlockedBy";
        public const string Locked = "SceneMessag/Locked";
        public const string LockedWithKey = "SceneMessag/LockedWithKey";
        public const string OpensFromOtherSide = "SceneMessag/OpensFromOtherSide";

        public const string CurrentlyNotOperable = "SceneMessag/CurrentlyNotOperable";
        public const string NoLootingWhileInCombat = "SceneMessag/NoLootingWhileInCombat";
        public const string Operable = "SceneMessag/Operable";
        public const string NotReady = "SceneMessag/NotReady";
        public const string Clicked = "SceneMessag/Clicked";

        public const string AchievementUnlocked = "SceneMessag/AchievementUnlocked";
        public const string Stunned = "SceneMessag/Stunned";
        public const string Saved = "SceneMessag/Saved";

        public const string NotEnoughGold = "SceneMessag/NotEnoughGold";
        public const string DontDropImportantItems = "SceneMessag/DontDropImportantItems";
        public const string AddedGold = "SceneMessag/AddedGold";
        public const string RemoveGold = "SceneMessag/RemoveGold";

        public const string WoundFound = "SceneMessag/WoundFound";
        public const string WeakWoundFound = "SceneMessag/WeakWoundFound";

        public const string InventoryFull = "SceneMessag/InventoryFull";

        public const string Received = "SceneMessag/Received";
        /// <summary>
        /// The value's tail, WikiEntryAdded, differs from the member name, so search by value, not
        /// by member, when tracing this key.
        /// </summary>
        public const string WikiAdded = "SceneMessag/WikiEntryAdded";
        
        public const string Miss = "SceneMessag/Miss";
        public const string NotEnoughStamina = "SceneMessag/NotEnoughStamina";
        public const string CannotAttackNow = "SceneMessag/CannotAttackNow";

        public const string Rage = "SceneMessag/Rage";
    }
}
