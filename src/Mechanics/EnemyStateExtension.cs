/*
 * Tells whether an enemy state belongs to a casting phase. The begin, cast and end states numbered
 * one to four return true, and every other state returns false.
 */
namespace Mechanics
{
    public static class EnemyStateExtension
    {
        public static bool IsCastState(this EnemyState state)
        {
            switch (state)
            {
                case EnemyState.BeginCast1:
                case EnemyState.BeginCast2:
                case EnemyState.BeginCast3:
                case EnemyState.BeginCast4:
                case EnemyState.Cast1:
                case EnemyState.Cast2:
                case EnemyState.Cast3:
                case EnemyState.Cast4:
                case EnemyState.EndCast1:
                case EnemyState.EndCast2:
                case EnemyState.EndCast3:
                case EnemyState.EndCast4:
                    return true;
            }

            // Reached by every EnemyState value not listed above, including any new enum members.
            return false;
        }
    }
}
