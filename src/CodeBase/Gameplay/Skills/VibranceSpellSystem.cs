/*
 * For each applied vibrance effect, finds the spell entity it links to and runs
 * ResolveItemAscension on it. It then plays the imp's fast-cast animation on the hero. Effects are
 * iterated from the snapshot filled into Buffer, not from the live group.
 */
using CodeBase.View.Controllers.Hero;
using Gameplay.EffectProcessing.Items.ItemAscension;
using CodeBase.Infrastructure.Systems;
using Entitas;
using View.Controllers.Imp;

namespace CodeBase.Gameplay.Skills
{
  public class VibranceSpellSystem : BufferedExecuteSystem<EffectEntity>
  {
    private readonly GameContext _game;
    private readonly HeroController _hero;
    private readonly IGroup<EffectEntity> _vibranceEffects;

    public VibranceSpellSystem(EffectContext effects, GameContext game, HeroController hero)
    {
      _game = game;
      _hero = hero;
      _vibranceEffects = effects.GetGroup(EffectMatcher.AllOf(
        EffectMatcher.EffectId,
        EffectMatcher.SpellLink,
        EffectMatcher.VibranceEffect,
        EffectMatcher.Affected));
    }

    public override void Execute()
    {
      foreach (EffectEntity effect in _vibranceEffects.GetEntities(Buffer))
      {
        SpellFor(effect).ResolveItemAscension();
        _hero.ImpConductor.Play(ImpAnimation.FastCast);
      }
    }

    /// <summary>
    /// The effect's SpellLink holds the id of its spell, which is looked up through the spell-id
    /// index.
    /// </summary>
    private GameEntity SpellFor(EffectEntity effect) =>
      _game.GetEntityWithSpellId(effect.SpellLink);
  }
}
