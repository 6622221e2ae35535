/*
 * At initialization, creates the unique parry attributes entity and gives it the default spam
 * factor and window length, which SetParryWindowSystem reads for each request.
 */
using Assets.CodeBase.Common;
using Entitas;

namespace Gameplay.Combat.Parry.Systems
{
    public class CreateParryAttributesSystem : IInitializeSystem
    {
        private readonly GameContext _game;

        public CreateParryAttributesSystem(GameContext game) => 
            _game = game;

        public void Initialize()
        {
            _game.isParryAttributes = true;
            _game.parryAttributesEntity.ReplaceParrySpamFactor(GameplayConstants.ParrySpamFactor);
            _game.parryAttributesEntity.ReplaceParryWindow(GameplayConstants.ParryDurationSeconds);
        }
    }
}
