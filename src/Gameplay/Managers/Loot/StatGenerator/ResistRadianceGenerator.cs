/*
 * Radiance resistance uses the shared resist rules with no item-level requirement.
 */
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
    public class ResistRadianceGenerator : ResistsGenerator
    {
        public override StatsMain GetStat()
        {
            return StatsMain.ResistRadiance;
        }
    }
}
