/*
 * Turns a release of the shield button into a FinishDefenceMode request entity, which
 * StopDefendingFromTargetSystem later reads and destroys; frames with no release create nothing.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.Entitas;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Infrastructure.InputService;

namespace Gameplay.Combat.LockTarget
{
  public class NotifyShieldButtonUpSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly InputService _input;

    public NotifyShieldButtonUpSystem(InputService input)
    {
      _input = input;
    }

    public override void Execute()
    {
      if (_input.GetShieldButtonUp == false)
        return;

      CreateEntity
        .Empty()
        .With(x => x.isFinishDefenceMode = true);
    }
  }
}
