/*
 * When the parent enters battle, this writes the configured AllyPosition onto the parent's minion
 * entity. It subscribes on start and unsubscribes on cleanup.
 */
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.Bosses.Common.Summon;

namespace CodeBase.Gameplay.Bosses.Common
{
  public class AllyBehaviour : EnemyDependant
  {
    public AllyPosition AllyPosition;

    protected override void OnStart()
    {
      base.OnStart();
      Parent.OnEnteredBattle += EnteredBattle;
    }

    private void EnteredBattle() =>
      Parent.MinionEntity.ReplaceAllyPosition(AllyPosition);

    public override void CleanUp()
    {
      base.CleanUp();
      Parent.OnEnteredBattle -= EnteredBattle;
    }
  }
}
