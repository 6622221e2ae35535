/*
 * Exposes two parameterless methods, marked as called implicitly rather than from code, that each
 * trigger a configured projectile thrower: a gold bag or a wave.
 */
using CodeBase.Gameplay.Projectiles.Views;
using JetBrains.Annotations;

namespace CodeBase.Gameplay.BehaviourModules.ElusiveLuck
{
    public class ElusiveLuckProjectiles : EnemyDependant
    {
        public ThrowProjectilesOnEvent ThrowGoldBag;
        public ThrowProjectilesOnEvent LaunchWave;
        
        [UsedImplicitly]
        public void GoldBagThrow() => ThrowGoldBag.Throw();
        
        [UsedImplicitly]
        public void WaveLaunch() => LaunchWave.Throw();
    }
}
