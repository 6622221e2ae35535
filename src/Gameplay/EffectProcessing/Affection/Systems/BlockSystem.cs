/*
 * Turns blocked hits into feedback. Each affection with both a blocked amount and a producer gets
 * a grey floating number showing that amount. If the hero blocks a physical hit while holding the
 * cursor shield, it also gets shield animations, a light camera shake, a block sound and the
 * offhand's on-block effects. Each processed affection is then marked finished for this system.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Items.Offhands;
using Assets.CodeBase.Infrastructure.Systems;
using Assets.CodeBase.Sound;
using Assets.CodeBase.Utils.Constants;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.Entitas;
using CodeBase.Infrastructure.Systems;
using Common.Extensions;
using Entitas;
using Gameplay.Components;
using Gameplay.EffectProcessing.Common;
using Infrastructure.InputService;
using Infrastructure.Injection;
using Mechanics;
using UnityEngine;
using View.Controllers.HoldingSkills;
using View.SceneText;

namespace Gameplay.EffectProcessing.Affection.Systems
{
  public class BlockSystem : BufferedExecuteSystem<AffectionEntity>
  {
    private readonly LazyResolve<SceneTextMaker> _textMaker;
    private readonly IGroup<AffectionEntity> _blocked;
    private readonly LazyResolve<CodeBase.View.Controllers.Hero.HeroController> _hero;
    private readonly LazyResolve<GearController> _gear;
    private readonly CursorShield _cursorShield;
    private readonly InputService _inputService;
    private readonly ISoundService _sounds;

    public BlockSystem(
      AffectionContext affections,
      LazyResolve<SceneTextMaker> textMaker,
      LazyResolve<CodeBase.View.Controllers.Hero.HeroController> hero,
      LazyResolve<GearController> gear,
      CursorShield cursorShield, 
      InputService inputService,
      ISoundService sounds)
    {
      _cursorShield = cursorShield;
      _hero = hero;
      _textMaker = textMaker;
      _gear = gear;
      _blocked = affections.GetGroup(AffectionMatcher
        .AllOf(AffectionMatcher.Blocked, AffectionMatcher.Producer));
      _inputService = inputService;
      _sounds = sounds;
    }

    public override void Execute()
    {
      // The hero is resolved once per pass because its world position is the last fallback for the
      // text position.
      CodeBase.View.Controllers.Hero.HeroController hero = _hero.Value;

      // Entities are copied into the buffer first, so finishing them inside the loop does not
      // disturb the iteration.
      foreach (AffectionEntity affection in _blocked.GetEntities(Buffer))
      {
        // The text position falls back in order: the affection's own world position, then the
        // producer's appearance if it still exists, then the hero.
        Vector2 damagePosition = hero.WorldPosition;

        if (affection.hasWorldPosition)
          damagePosition = affection.WorldPosition;
        else if (!affection.Producer.Appearance.IsDestroyedOrNull())
          damagePosition = affection.Producer.Appearance.transform.position;

        _textMaker.Value.CombatMessage(
          position: damagePosition,
          message: $"-{affection.Blocked:0.0}",
          color: Color.grey,
          fontSize: SceneTextMaker.IsChina() ? 24 : 32,
          isWorldPos: true);

        // Shield feedback runs only for hits on the hero's own affectable while the shield is held
        // and the element is physical. Any other block shows just the number.
        if (affection.Target == hero.Affectable && _cursorShield.Holding &&
            affection.hasElement && affection.Element == Element.Physical)
        {
          _cursorShield.PlayBlocked();
          hero.Shield.PlayBlocked();
          CreateEntity.AsLightCameraShake();
          _sounds.PlayBlock();
          ActivateShieldOnBlockEffects(affection.Target);
        }
        
        affection.AsFinished(of: SystemId.BlockSystem);
      }
    }

    /// <summary>
    /// Returns early when no offhand is equipped or it lists no on-block effects. Otherwise it
    /// spawns one effect per description, with the hero as both source and target.
    /// </summary>
    private void ActivateShieldOnBlockEffects(IAffectable hero)
    {
      Offhand shield = _gear.Value.Offhand;
      if (shield == null || shield.EffectsOnBlock.IsNullOrEmpty()) return;
      foreach (EffectDescription effect in shield.EffectsOnBlock) 
        CreateEffectEntity.AsEffect(effect, source: hero, target: hero);
    }
  }
}
