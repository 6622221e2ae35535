/*
 * Gives global static access to one instance of each static data repository. The static
 * constructor builds them one after another, in the order written, the first time any Repo member
 * is touched. If one of those constructors throws, the type initializer fails and every later
 * access to Repo throws TypeInitializationException.
 */
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.StaticData.Repositories;
using StaticData.Repositories;

namespace Assets.CodeBase.StaticData.Repositories
{
    public static class Repo
    {
        public static EnemyRepository Enemies { get; }
        public static SpellRepository Spells { get; }
        public static ItemRepository Items { get; }
        public static EffectRepository Effects { get; }
        public static DialogRepository Dialogs { get; }
        public static AchievementsRepository Achievements { get; }
        public static QuestRepository Quests { get; }
        public static WikiRepository Wiki { get; }
        public static CinematicRepository Cinematic { get; }
        public static DeathTipsRepository DeathTips { get; }
        
        static Repo()
        {
            Effects = new();
            Spells = new();
            Items = new();
            Enemies = new();
            Dialogs = new();
            Achievements = new();
            Quests = new();
            Wiki = new();
            Cinematic = new();
            DeathTips = new();
        }
    }
}
