/*
 * An ActiveSpell that must be aimed before it takes effect. PerformAction only makes this spell
 * the current selection's targeting spell. Apply, called with the chosen world position, fires
 * Activated, creates the effect at that point linked to the spell, resolves item ascension and
 * only then starts the cooldown.
 */
using static Assets.CodeBase.Common.Game;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Items.ItemAscension;
using Mechanics.Skills;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.Mechanics.Skills
{
  public class TargetingSpell : ActiveSpell, ITargeting
  {
    public override void Initialize(IAffectable caster)
    {
      if (Initialized)
        return;

      base.Initialize(caster);
      Initialized = true;
    }

    public override void PerformAction()
    {
      CodeBase.View.Core.Selection.Selected.Targeting = this;
    }

    public void Apply(Vector2 worldPos)
    {
      Activated?.Invoke();

      // Unlike ActiveSpell, the effect is built from EffectDescription.FromId and aimed at a
      // position rather than at the caster.
      CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId), Caster, worldPos).AddSpellLink(SpellEntity.SpellId);

      SpellEntity.ResolveItemAscension();
      
      Assets.CodeBase.Common.Game.Cooldowns.SetOnCooldown(this, Caster);
    }
  }
}
