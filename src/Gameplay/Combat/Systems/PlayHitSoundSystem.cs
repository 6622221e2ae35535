/*
 * Each frame, plays a hit sound for every entity with DealtDamage, Origin and Target but no
 * MutedSounds, letting the sound service choose by target and origin.
 */
using Entitas;
using Assets.CodeBase.Sound;

namespace Gameplay.Combat.Systems {
  public class PlayHitSoundSystem : IExecuteSystem {
    readonly ISoundService _soundDirector;
    readonly IGroup<GameEntity> _damagesWithTarget;

    public PlayHitSoundSystem(GameContext game, ISoundService soundDirector) {
      _soundDirector = soundDirector;
      // The Entitas group updates as components change, so adding MutedSounds drops an entity
      // without re-querying.
      _damagesWithTarget = 
        game.GetGroup(
          GameMatcher.AllOf(
            GameMatcher.DamageDealt,
            GameMatcher.Origin,
            GameMatcher.Target)
          .NoneOf(GameMatcher.MutedSounds));
    }

    public void Execute() {
      foreach (GameEntity e in _damagesWithTarget) {
        _soundDirector.PickAndPlayBy(e.Target, e.Origin);
      }

    }
  }
}
