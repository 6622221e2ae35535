/*
 * Applies cooldown changes carried by affections to the spells they link to. Only affections with
 * an id, a spell link and a cooldown change are picked up. Each one looks up its spell entity and
 * passes the change amount to the cooldown arbiter. It is marked finished whether or not a change
 * was made.
 */
using Assets.CodeBase.Gameplay.Cooldowns;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Assets.CodeBase.Infrastructure.Systems;
using Assets.CodeBase.Utils.Constants;
using CodeBase.Infrastructure.Systems;
using Common.Extensions;
using EnumerableExtensions = Assets.CodeBase.Common.Extensions.EnumerableExtensions;
using Infrastructure.Injection;
using Entitas;
using Gameplay.Components;

namespace Gameplay.EffectProcessing.Affection.Systems
{
  public class CooldownChangeSystem : BufferedExecuteSystem<AffectionEntity>
  {
    private readonly GameContext _game;
    private readonly IGroup<AffectionEntity> _cooldownChangers;
    private readonly LazyResolve<ICooldownArbiter> _cooldownArbiter;

    public CooldownChangeSystem(
      GameContext game,
      AffectionContext affections,
      LazyResolve<ICooldownArbiter> cooldownArbiter)
    {
      _game = game;
      _cooldownChangers = affections.GetGroup(AffectionMatcher.AllOf
      (
        AffectionMatcher.AffectionId, 
        AffectionMatcher.SpellLink,
        AffectionMatcher.CooldownChange)
      );
      _cooldownArbiter = cooldownArbiter;
    }

    public override void Execute()
    {
      foreach (AffectionEntity affection in _cooldownChangers.GetEntities(Buffer))
      {
        // A spell that does not implement ICooldownable is skipped, but the affection still
        // finishes on the next line, so it is not processed again.
        if (_game.GetEntityWithSpellId(affection.SpellLink).Spell is ICooldownable skillOfAffection)
          _cooldownArbiter.Value.ChangeCooldown(skillOfAffection, affection.CooldownChange);
        affection.AsFinished(of: SystemId.CooldownChangeSystem);
      }
    }
  }
}
