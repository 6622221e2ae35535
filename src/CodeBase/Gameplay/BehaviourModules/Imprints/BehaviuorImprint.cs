/*
 * Defines the contract for attaching a behaviour to a minion controller and returning it as an
 * IBehaviour.
 */
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.View.Controllers.Enemies;

namespace CodeBase.Gameplay.BehaviourModules.Imprints
{
    public abstract class BehaviuorImprint
    {
        public abstract IBehaviour PrintTo(MinionController minionController);
    }
}
