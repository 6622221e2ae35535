/*
 * Poison resistance uses the shared resist rules. GeneratedWeight gives None below item level 3.
 */
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
    public class ResistPoisonGenerator : ResistsGenerator
    {
        public override StatsMain GetStat()
        {
            return StatsMain.ResistPoison;
        }

        protected override int MinItemLevelRequired()
        {
            return 3;
        }
    }
}
