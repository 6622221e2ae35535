/*
 * Each frame, sets the reversal-charge display on every cursor not marked CombatCursorHidden,
 * based on whether the player has a status of kind ReversalCharge.
 */
using Gameplay.EffectProcessing.Common;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.StaticData.EntityIds;
using Entitas;
using Zenject;

namespace CodeBase.Gameplay.Combat.Systems
{
    public class ShowReversalChargeCursor :
        IExecuteSystem
    {
        private readonly IGroup<GameEntity> _cursors;
        private readonly IGroup<EffectEntity> _statuses;

        public ShowReversalChargeCursor( GameContext game)
        {
            _cursors = game.GetGroup(GameMatcher
                .AllOf(GameMatcher.Cursor)
                .NoneOf(GameMatcher.CombatCursorHidden));
        }

        public void Execute()
        {
            foreach (GameEntity cursor in _cursors)
                cursor.Cursor.SetReversalCharge(Player.Get.HasStatusOfKind(EffectKind.ReversalCharge));
        }
    }
}
