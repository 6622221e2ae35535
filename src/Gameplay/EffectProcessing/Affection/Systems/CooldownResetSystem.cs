/*
 * Clears the cooldown of the spell named by each cooldown-reset affection. The group requires an
 * affection id and a reset component. For each match, the spell entity is found by the reset's
 * spell id, and the arbiter removes the cooldown of that entity's vibrance spell. The affection is
 * then marked finished.
 */
using System;
using Assets.CodeBase.Gameplay.Cooldowns;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Assets.CodeBase.Infrastructure.Systems;
using Assets.CodeBase.Utils.Constants;
using CodeBase.Infrastructure.Systems;
using Common.Extensions;
using Gameplay.Components;
using View.SceneText;
using EnumerableExtensions = Assets.CodeBase.Common.Extensions.EnumerableExtensions;
using Infrastructure.Injection;
using Entitas;

namespace Gameplay.EffectProcessing.Affection.Systems
{
  public class CooldownResetSystem : BufferedExecuteSystem<AffectionEntity>
  {
    private readonly GameContext _game;
    private readonly IGroup<AffectionEntity> _cooldownResets;
    private readonly LazyResolve<ICooldownArbiter> _cooldownArbiter;
    private readonly SceneTextMaker _textMaker;

    public CooldownResetSystem(
      GameContext game,
      AffectionContext affections,
      LazyResolve<ICooldownArbiter> cooldownArbiter,
      SceneTextMaker textMaker)
    {
      _game = game;
      _cooldownResets = affections.GetGroup(AffectionMatcher.AllOf
      (
        AffectionMatcher.AffectionId, 
        AffectionMatcher.CooldownReset)
      );
      _cooldownArbiter = cooldownArbiter;
      _textMaker = textMaker;
    }

    public override void Execute()
    {
      foreach (AffectionEntity affection in _cooldownResets.GetEntities(Buffer))
      {
        // The spell id comes from the reset component itself rather than from a spell link as in
        // the change system. Resets therefore match without a link component.
        GameEntity entityToReset = _game.GetEntityWithSpellId(affection.cooldownReset.SpellId);
        _cooldownArbiter.Value.RemoveCooldown(entityToReset.VibranceSpell);
        affection.AsFinished(of: SystemId.CooldownResetSystem);
      }
    }
  }
}
