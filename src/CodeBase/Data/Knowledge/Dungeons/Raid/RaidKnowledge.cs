/*
 * Holds two public flags, both false until other code sets them.
 */
namespace CodeBase.Data.Knowledge.Dungeons.Raid
{
    public class RaidKnowledge
    {
        public bool NobodyInsideSeen;
        public bool FirstWitchhunterStorgzDefeated;
    }
}
