/*
 * Frees the hero from a stop-zone lock once no pack members remain. When Watch finds the hero
 * locked and the pack empty, it schedules a check half a second later. That check releases the
 * active stop zone and clears the hero flag only if both conditions still hold.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using Common;

namespace Assets.CodeBase.View.Controllers.Enemies
{
    public class PlayerMoveLockWatcher
    {
        private bool _checkingMovementRelease = false;
        
        public void Watch()
        {
            // Only one delayed check is pending at a time; further Watch calls are ignored until
            // it runs and resets the flag.
            if(_checkingMovementRelease)
                return;

            if (NoEnemiesButPlayerIsLocked(Game.EnemyPack))
            {
                _checkingMovementRelease = true;
                Delay.For(0.5f, () =>
                {
                    _checkingMovementRelease = false;
                    if (NoEnemiesButPlayerIsLocked(Game.EnemyPack))
                    {
                        Game.EnemyPack.ActiveStopZone?.ReleaseMovement();
                        Game.Hero.MovementLockedByStopZone = false;
                    }
                });
            }
        }

        private static bool NoEnemiesButPlayerIsLocked(IPackController enemyPack) => 
            Game.Hero.MovementLockedByStopZone && enemyPack.ActivePack.Count == 0;
    }
}
