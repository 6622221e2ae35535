/*
 * Reacts to changes in the hero entity's Stunned flag by driving the injected HeroController
 * rather than the entity itself. A stun disables the hero's inputs, turns on the disabled
 * animation and shows a red scene message from a localized key. An unstun re-enables the inputs
 * and turns the animation off.
 */
using System.Collections.Generic;
using Assets.CodeBase.StaticData.Dialogs;
using CodeBase.View.Controllers.Hero;
using Entitas;
using Infrastructure.Injection;
using UnityEngine;
using View.SceneText;

namespace Gameplay.EffectProcessing.Affection.StateChanges.StateChange.Systems
{
  public class StunHeroSystem : ReactiveSystem<GameEntity>
  {
    private readonly LazyResolve<HeroController> _hero;
    private readonly LazyResolve<SceneTextMaker> _textMaker;

    public StunHeroSystem(
      GameContext game, 
      LazyResolve<HeroController> hero,
      LazyResolve<SceneTextMaker> textMaker) : base(game)
    {
      _textMaker = textMaker;
      _hero = hero;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) => 
      context.CreateCollector(GameMatcher.Stunned.AddedOrRemoved());

    protected override bool Filter(GameEntity entity) => entity.isHero;

    protected override void Execute(List<GameEntity> entities)
    {
      foreach (GameEntity entity in entities)
      {
        // Only a stun shows a message; lifting a stun happens without one.
        if (entity.isStunned)
        {
          _hero.Value.Inputs.Disable();
          _hero.Value.SetDisabledAnimation(true);
          _textMaker.Value.PlayerMessage("SceneMessag/Stunned".LocalizeOrWarnAndUseTerm(), Color.red);
        }
        else
        {
          _hero.Value.Inputs.Enable();
          _hero.Value.SetDisabledAnimation(false);
        }
      }
    }
  }
}
