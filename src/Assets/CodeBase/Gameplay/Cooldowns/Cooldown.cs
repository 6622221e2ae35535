/*
 * Plain record of one running cooldown: the type it belongs to, its full length, and the clock
 * time it started.
 */
namespace Assets.CodeBase.Gameplay.Cooldowns
{
    public class Cooldown
    {
        public int TypeId;
        public float FullTime;
        public float StartTime;

        public Cooldown(int typeId, float fullTime, float startTime)
        {
            TypeId = typeId;
            FullTime = fullTime;
            StartTime = startTime;
        }
    }
}
