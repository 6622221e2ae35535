/*
 * Converts the two switch-target buttons into SwitchTargetsRight and SwitchTargetsLeft request
 * entities, which the matching SwitchTargetLock systems consume and destroy.
 */
using Assets.Entitas;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Infrastructure.InputService;

namespace Gameplay.Combat.LockTarget
{
  public class NotifySwitchTargetButtonPressedSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly InputService _input;

    public NotifySwitchTargetButtonPressedSystem(InputService input)
    {
      _input = input;
    }

    public override void Execute()
    {
      if (_input.GetSwitchTargetRightButtonDown) 
        CreateEntity.Empty().isSwitchTargetsRight = true;

      // Checked separately from the right button, so pressing both in one frame creates two
      // requests.
      if (_input.GetSwitchTargetLeftButtonDown) 
        CreateEntity.Empty().isSwitchTargetsLeft = true;
    }
  }
}
