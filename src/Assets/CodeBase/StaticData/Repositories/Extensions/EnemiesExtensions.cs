/*
 * Fluent setters that fill in a Monster definition for static data. Each method writes one or a
 * few fields on the given monster and returns that same instance, so a definition can be built as
 * one chained expression. Behaviour lists are created on first use. Loot is added only when the
 * item repository knows the prototype. A static property lists the MonsterTypeId values.
 */
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Assets.CodeBase.StaticData.EntityIds;
using Data.Stats;
using CodeBase.Gameplay.Mechanics;
using System.Collections.Generic;
using System.Linq;
using CodeBase.Gameplay.BehaviourModules.Imprints;
using Toughness = Mechanics.Toughness;
using Mechanics;
using UnityEngine;

namespace Assets.CodeBase.StaticData.Repositories.Extensions
{
    public static class EnemiesExtensions
    {
        /// <summary>
        /// Adds a SimpleImprint parameterised by T. The ??= creates the list on the first call, so
        /// a monster with no behaviours does not need one set up beforehand.
        /// </summary>
        public static Monster AddSimpleBehaviour<T>(this Monster monster) where T : BehaviourModule
        {
            monster.BehaviourModules ??= new ();
            monster.BehaviourModules.Add(new SimpleImprint<T>());
            return monster;
        }

        /// <summary>
        /// Uses the same lazy list creation as the generic overload, but takes an imprint the
        /// caller has already built.
        /// </summary>
        public static Monster AddBehaviour(this Monster monster, BehaviuorImprint imprint)
        {
            monster.BehaviourModules ??= new List<BehaviuorImprint>();
            monster.BehaviourModules.Add(imprint);
            return monster;
        }
        
        public static Monster Level(this Monster monster, int level)
        {
            monster.Level = level;
            return monster;
        }

        public static Monster XpReward(this Monster monster, int xpReward)
        {
            monster.XPReward = xpReward;
            return monster;
        }

        public static Monster GoldReward(this Monster monster, int goldReward)
        {
            monster.GoldReward = goldReward;
            return monster;
        }

        /// <summary>
        /// Replaces all three stats with new StatValue objects. attackSpeed defaults to 1, so
        /// CombatParams(3, 7) gives 3 to 7 damage at speed 1.
        /// </summary>
        public static Monster CombatParams(this Monster monster, int minDmg, int maxDmg, float attackSpeed = 1)
        {
            monster.MinDamage = new StatValue(minDmg);
            monster.MaxDamage = new StatValue(maxDmg);
            monster.AttackSpeed = new StatValue(attackSpeed);
            return monster;
        }
        
        /// <summary>
        /// Sets the cap and the current stamina to the same number, so a value of 50 starts the
        /// monster at 50 of 50.
        /// </summary>
        public static Monster Stamina(this Monster monster, float maxStamina)
        {
            monster.MaxStamina = new StatValue(maxStamina);
            monster.Stamina = maxStamina;
            return monster;
        }

        /// <summary>
        /// Unlike the other stat setters, this writes Base on the existing MaxHp object instead of
        /// replacing it. MaxHp must already exist on the monster.
        /// </summary>
        public static Monster MaxHp(this Monster monster, float value)
        {
            monster.MaxHp.Base = value;
            return monster;
        }

        public static Monster MaxHitsInSeries(this Monster monster, int maxHitsInSeries)
        {
            monster.MaxHitsInSeries = maxHitsInSeries;
            return monster;
        }
        
        public static Monster Immortalize(this Monster monster)
        {
            monster.SetImmortal(true);
            return monster;
        }

        public static Monster Boss(this Monster monster)
        {
            monster.IsBoss = true;
            return monster;
        }

        public static Monster EnemyPower(this Monster monster, MonsterPower power)
        {
            monster.MonsterPower = power;
            return monster;
        }
        
        public static Monster Animator(this Monster monster, string animatorPath)
        {
            monster.OverrideAnimatorPath = animatorPath;
            return monster;
        }

        public static Monster Defence(this Monster monster, float defence)
        {
            monster.Defence = new StatValue(defence);
            return monster;
        }

        /// <summary>
        /// With no argument, the count is 2.
        /// </summary>
        public static Monster AttackCount(this Monster monster, int count = 2)
        {
            monster.AttackCount = count;
            return monster;
        }

        /// <summary>
        /// An id the item repository does not know is skipped without error, and the monster is
        /// returned unchanged. The stored id is read back from the repository entry's PrototypeId.
        /// </summary>
        public static Monster AddLootItem(this Monster monster, ItemPrototypeId itemPrototypeId, float chance)
        {
            if (!Repo.Items.ItemsByPrototypeId.ContainsKey((int)itemPrototypeId))
                return monster;
            
            monster.Loot.Add(new LootItem((ItemPrototypeId)Repo.Items[itemPrototypeId].PrototypeId, chance));
            return monster;
        }

        public static Monster EnemyType(this Monster monster, Toughness type)
        {
            monster.Toughness = type;
            return monster;
        }

        public static Monster Scale(this Monster monster, float scale)
        {
            monster.ForcedScale = scale;
            return monster;
        }

        public static Monster HitboxKey(this Monster monster, string key)
        {
            monster.HitboxKey = key;
            return monster;
        }
        
        public static Monster NailedPointsKey(this Monster monster, string key)
        {
            monster.NailedPointsKey = key;
            return monster;
        }

        /// <summary>
        /// Looks up the stat in MainStats and writes its Base, keeping the stat object that is
        /// already there.
        /// </summary>
        public static Monster Stat(this Monster monster, StatsMain stat, float baseValue)
        {
            monster.MainStats[stat].Base = baseValue;
            return monster;
        }

        /// <summary>
        /// Builds a new list of every MonsterTypeId value on each access, in Enum.GetValues order,
        /// so callers get their own copy.
        /// </summary>
        public static List<MonsterTypeId> Ids =>
            ((IEnumerable<MonsterTypeId>) System.Enum.GetValues(typeof (MonsterTypeId))).Cast<MonsterTypeId>().ToList<MonsterTypeId>();
    }
}
