/*
 * Adds heat to a spell each time one of its enchant effects is applied. It looks up the linked
 * spell by id, adds its heat step, and stamps the current time, which CoolSkillOverheatSystem
 * checks before cooling. It calls Overheat once the level reaches the max.
 */
using Assets.CodeBase.Infrastructure.TimeService;
using Gameplay.Components;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace CodeBase.Gameplay.Skills
{
  public class IncreaseSpellHeatSystem : BufferedExecuteSystem<EffectEntity>
  {
    private readonly GameContext _game;
    private readonly ITime _time;
    private readonly IGroup<EffectEntity> _affectedEffects;

    public IncreaseSpellHeatSystem(EffectContext effects, GameContext game, ITime time)
    {
      _game = game;
      _time = time;
      _affectedEffects = effects.GetGroup(EffectMatcher.AllOf(
        EffectMatcher.EffectId,
        EffectMatcher.SpellLink,
        EffectMatcher.EnchantEffect,
        EffectMatcher.Affected));
    }

    public override void Execute()
    {
      foreach (EffectEntity effect in _affectedEffects.GetEntities(Buffer))
      {
        GameEntity spell = _game.GetEntityWithSpellId(effect.SpellLink);
        // A spell with no level yet starts from 0, so its first hit sets the level to exactly one
        // heat step.
        float heat = spell.hasOverheatLevel ? spell.OverheatLevel : 0;
        spell
          .ReplaceOverheatLevel(heat + spell.HeatStep)
          .ReplaceLastHeatAddedTime(_time.Current);
        
        if(spell.OverheatLevel >= spell.OverheatMax)
          spell.Overheat();
      }
    }
  }
}
