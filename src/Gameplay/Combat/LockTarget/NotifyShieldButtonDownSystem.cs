/*
 * Turns a press of the shield button into a request. On each Execute where the input service
 * reports that the shield button went down, it creates an empty game entity flagged
 * StartDefenceMode; on every other frame it does nothing.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.Entitas;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Infrastructure.InputService;

namespace Gameplay.Combat.LockTarget
{
  public class NotifyShieldButtonDownSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly InputService _input;
    private readonly IGroup<GameEntity> _lockedTargets;

    public NotifyShieldButtonDownSystem(InputService input)
    {
      _input = input;
    }

    public override void Execute()
    {
      if (_input.GetShieldButtonDown == false)
        return;

      CreateEntity
        .Empty()
        .With(x => x.isStartDefenceMode = true);
    }
  }
}
