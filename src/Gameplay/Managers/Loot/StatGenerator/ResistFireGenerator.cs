/*
 * Fire resistance uses the shared resist rules. GeneratedWeight gives None below item level 8.
 */
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
    public class ResistFireGenerator : ResistsGenerator
    {
        public override StatsMain GetStat()
        {
            return StatsMain.ResistFire;
        }

        protected override int MinItemLevelRequired()
        {
            return 8;
        }
    }
}
