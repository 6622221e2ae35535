/*
 * Keeps a counter per achievement and a list of distinct strings per achievement.
 * UpdateAchievementProgress adds a value to a counter and creates the counter on first use.
 * TryAddParamWith records a string once per achievement and reports whether it was new.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.StaticData.EntityIds;

namespace CodeBase.Data.Achievements
{
    public class AchievementsData
    {
        public Dictionary<AchievementTypeId, AchievementProgress> Achievements = new Dictionary<AchievementTypeId, AchievementProgress>();
        public Dictionary<AchievementTypeId, List<string>> SubData = new Dictionary<AchievementTypeId, List<string>>();

        /// <summary>
        /// The first call for an id creates an entry whose CurrentValue equals value. Later calls
        /// add value to the CurrentValue of the progress read from Achievements and return that
        /// progress.
        /// </summary>
        public AchievementProgress UpdateAchievementProgress(AchievementTypeId id, int value)
        {
            if (Achievements.ContainsKey(id))
            {
                AchievementProgress progress = Achievements[id];
                progress.CurrentValue += value;
                return progress;
            }
            else
            {
                AchievementProgress progress = new AchievementProgress
                {
                    Id = id,
                    CurrentValue = value,
                };
                Achievements.Add(id, progress);
                return progress;
            }
        }

        /// <summary>
        /// Returns true when param was not yet listed for id and has now been added, and false for
        /// a duplicate. The list's Contains compares strings ordinally and case-sensitively, so "A"
        /// and "a" are both kept.
        /// </summary>
        public bool TryAddParamWith(AchievementTypeId id, string param)
        {
            if (SubData.ContainsKey(id) == false)
            {
                SubData.Add(id, new List<string>(){param});
                return true;
            }
            else
            {
                if (SubData[id].Contains(param))
                {
                    return false;
                }
                else
                {
                    SubData[id].Add(param);
                    return true;
                }
            }
        }
    }
}
