/*
 * Plays a minion's death, with a blowUp flag, or a blow-up on its own.
 */
using Assets.CodeBase.View.Controllers.Enemies;

namespace CodeBase.View.Controllers.Enemies.Death
{
    public interface IEnemyDeathService
    {
        void PlayDeath(MinionController minion, bool blowUp);
        void PlayBlowUp(MinionController minion);
    }
}
