/*
 * On every frame, plays the miss sounds of each attack that is ready to hit and has MissSounds but
 * no Target. The sound repeats for as long as the attack stays in that group.
 */
using Assets.CodeBase.Sound;
using Entitas;

namespace Gameplay.Combat.Attacks.Systems
{
  public class PlayMissSoundSystem : IExecuteSystem
  {
    private readonly ISoundService _soundDirector;
    private readonly IGroup<AttackEntity> _misses;

    public PlayMissSoundSystem(AttackContext attacks, ISoundService soundDirector)
    {
      _soundDirector = soundDirector;

      _misses = attacks.GetGroup(AttackMatcher.AllOf(AttackMatcher.ReadyToHit, AttackMatcher.MissSounds)
        .NoneOf(AttackMatcher.Target));
    }

    public void Execute()
    {
      foreach (var miss in _misses) 
        _soundDirector.PlayMiss(miss.MissSounds);
    }
  }
}
