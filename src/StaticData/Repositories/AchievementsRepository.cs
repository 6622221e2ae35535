/*
 * Builds an in-memory list of achievements when constructed and serves lookups by prototype id.
 * The constructor loads every AchievementPrototype asset under the Resources path
 * "Data/Achievements" and stores each one's Type. Both indexers and both GetById overloads search
 * that list. A lookup returns the result of OdinClone on the match, or null when the id is not
 * present.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.StaticData.EntityIds;
using Common.Serialization;
using CodeBase.Gameplay.Mechanics;
using CodeBase.StaticData.Data;
using UnityEngine;

namespace StaticData.Repositories
{
    public class AchievementsRepository
    {
        public AchievementsRepository()
        {
            Achievements = new List<Achievement>();
            Load();
        }

        /// <summary>
        /// Filled once by Load in the constructor; nothing in this class adds to it or removes from
        /// it afterwards.
        /// </summary>
        public List<Achievement> Achievements { get; }

        public Achievement this[int typeId] =>
            GetById(typeId);

        public Achievement this[AchievementTypeId typeId] =>
            GetById(typeId);

        /// <summary>
        /// Linear search: with two entries sharing a PrototypeId, the first one loaded wins.
        /// </summary>
        public Achievement GetById(int id)
        {
            var item = Achievements.FirstOrDefault(x => x.PrototypeId == id);

            return item == null ? null : item.OdinClone();
        }

        /// <summary>
        /// The enum is cast to int, so this matches the same entries as GetById(int) would for that
        /// numeric value.
        /// </summary>
        public Achievement GetById(AchievementTypeId id)
        {
            var item = Achievements.FirstOrDefault(x => x.PrototypeId == (int) id);

            return item == null ? null : item.OdinClone();
        }

        private void Load()
        {
            // The order of the loaded assets decides list order, and therefore which duplicate id
            // GetById finds first.
            var skills = Resources.LoadAll<AchievementPrototype>("Data/Achievements");

            foreach (var skill in skills)
                Achievements.Add(skill.Type);
        }
    }
}
