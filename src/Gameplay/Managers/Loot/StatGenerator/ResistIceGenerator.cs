/*
 * Ice resistance uses the shared resist rules. GeneratedWeight gives None below item level 15.
 */
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
    public class ResistIceGenerator : ResistsGenerator
    {
        public override StatsMain GetStat()
        {
            return StatsMain.ResistIce;
        }

        protected override int MinItemLevelRequired()
        {
            return 15;
        }
    }
}
