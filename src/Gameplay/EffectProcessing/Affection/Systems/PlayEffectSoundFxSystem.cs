/*
 * Plays a one-shot sound for each game entity that gains ReadyToVisualize and carries a sound
 * path, on the same trigger DrawEffectFxSystem uses, so one entity can get both its visual and its
 * sound.
 */
using System.Collections.Generic;
using Assets.CodeBase.Sound;
using Entitas;
using Gameplay.Components;

namespace Gameplay.EffectProcessing.Affection.Systems
{
  public class PlayEffectSoundFxSystem : ReactiveSystem<GameEntity>
  {
    private readonly ISoundService _soundService;

    public PlayEffectSoundFxSystem(GameContext game, ISoundService soundService) : base(game) => 
      _soundService = soundService;

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
      context.CreateCollector(GameMatcher.ReadyToVisualize.Added());

    protected override bool Filter(GameEntity fx) =>
      fx.hasSoundFxPath && fx.isReadyToVisualize;

    protected override void Execute(List<GameEntity> fxs)
    {
      foreach (GameEntity entity in fxs) 
        _soundService.PlayOnce(entity.SoundFxPath);
    }
  }
}
