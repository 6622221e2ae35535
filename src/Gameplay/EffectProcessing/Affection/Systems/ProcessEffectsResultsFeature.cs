/*
 * Runs the effect-result systems in a fixed order, since a Feature executes them as added. Damage,
 * block, ignore and the heal, stamina and rage changes come first, then stat, weapon-scale, state
 * and cooldown changes. Fx drawing, shader effects and sound follow, and cleanup of markers and
 * processed affections runs last, after every system that reads them.
 */
using Gameplay.EffectProcessing.Affection.StateChanges.StateChange;
using Gameplay.EffectProcessing.Affection.StatChanges;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Infrastructure.Injection.Systems;
using View.SceneText;
using static Assets.CodeBase.Common.Game;

namespace Gameplay.EffectProcessing.Affection.Systems
{
  public sealed class ProcessEffectsResultsFeature : Feature
  {
    public ProcessEffectsResultsFeature(ISystemFactory systems, SceneTextMaker textMaker)
    {
      Add(systems.Create<EffectDamageSystem>());
      // CursorShield comes from the static Game import and is the only argument passed to
      // BlockSystem.
      Add(systems.Create<BlockSystem>(CursorShield));
      Add(systems.Create<IgnoreSystem>(textMaker));
      Add(systems.Create<HealSystem>(textMaker));
      Add(systems.Create<StaminaRestoreSystem>(textMaker));
      Add(systems.Create<RageChangeSystem>(textMaker));
      Add(systems.Create<WatchStatAffectionChangeSystem>());
      Add(systems.Create<ChangeStatSystem>());
      Add(systems.Create<SecondaryStatModChangeSystem>());
      Add(systems.Create<WeaponDamageScaleSystem>());
      Add(systems.Create<StateChangeFeature>());
      Add(systems.Create<CooldownResetSystem>(textMaker));
      Add(systems.Create<CooldownChangeSystem>());
      Add(systems.Create<DrawEffectFxSystem>());
      Add(systems.Create<DrawShaderEffectFxFeature>());
      Add(systems.Create<PlayEffectSoundFxSystem>());
      Add(systems.Create<DestroyFxMarkersSystem>());
      Add(systems.Create<CleanupProcessedAffections>());
      Add(systems.Create<CleanupRequestRecalculateAffections>());
    }
  }
}
