/*
 * Declares the Entitas components that make up an affection entity, plus two extension methods
 * that spawn visual and sound effects from one. Most are flag components with no fields, which
 * Entitas code generation turns into is-properties. The rest carry a single value or, for
 * StatChanged, a stat and an amount. The context attributes decide which contexts get each
 * component, so DamageDealt, Pure and similar ones also exist on game entities, and ValueHidden
 * and ItemId exist on effect entities too. AffectionId is a primary index, so each value maps to
 * at most one affection entity.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Assets.Entitas;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Gameplay.EffectProcessing.Common;
using Infrastructure.EntitySerialization.ComponentSerialization;
using JetBrains.Annotations;
using UnityEngine;
using Mechanics;
using System;

namespace Gameplay.EffectProcessing.Affection
{
  [Affection]
  public class AffectionId : ISavedComponent
  {
    /// <summary>
    /// Primary entity index: Entitas generates a lookup that returns the single affection entity
    /// with this id, so two affections must not share a value.
    /// </summary>
    [PrimaryEntityIndex]
    public int Value;

    [UsedImplicitly]
    public AffectionId()
    {
    }
  }

  [Affection]
  public class Healed : ISavedComponent
  {
    [UsedImplicitly]
    public float Value;

    [UsedImplicitly]
    public Healed()
    {
    }
  }

  [Affection]
  public class StaminaRestored : ISavedComponent
  {
    [UsedImplicitly]
    public float Value;

    [UsedImplicitly]
    public StaminaRestored()
    {
    }
  }

  [Affection]
  public class Blocked : ISavedComponent
  {
    [UsedImplicitly]
    public float Value;

    [UsedImplicitly]
    public Blocked()
    {
    }
  }

  [Affection]
  public class Ignored : ISavedComponent
  {
    [UsedImplicitly]
    public float Value;

    [UsedImplicitly]
    public Ignored()
    {
    }
  }

  /// <summary>
  /// Also declared for the game context, like the flags below it, so the same component can sit on
  /// game entities.
  /// </summary>
  [Affection, Game]
  public class DamageDealt : ISavedComponent
  {
    [UsedImplicitly]
    public float Value;

    [UsedImplicitly]
    public DamageDealt()
    {
    }
  }

  [Affection, Game]
  public class Pure : ISavedComponent
  {
    [UsedImplicitly]
    public Pure()
    {
    }
  }

  [Affection, Game]
  public class BlowUpIfLethal : ISavedComponent
  {
    [UsedImplicitly]
    public BlowUpIfLethal()
    {
    }
  }

  [Affection, Effect, Game]
  public class ValueHidden : ISavedComponent
  {
    [UsedImplicitly]
    public ValueHidden()
    {
    }
  }

  [Affection, Game]
  public class Electric : ISavedComponent
  {
    [UsedImplicitly]
    public Electric()
    {
    }
  }

  [Affection, Game]
  public class MutedSounds : ISavedComponent
  {
    [UsedImplicitly]
    public MutedSounds()
    {
    }
  }

  [Affection, Game]
  public class ImmunityIgnored : ISavedComponent
  {
    [UsedImplicitly]
    public ImmunityIgnored()
    {
    }
  }

  [Affection]
  public class StatChanged : ISavedComponent
  {
    [UsedImplicitly]
    public StatsMain Stat;

    [UsedImplicitly]
    public float Value;

    [UsedImplicitly]
    public StatChanged()
    {
    }
  }

  [Affection]
  public class CooldownReset : ISavedComponent
  {
    [UsedImplicitly]
    public int SpellId;

    [UsedImplicitly]
    public CooldownReset()
    {
    }
  }

  [Affection]
  public class CooldownChange : ISavedComponent
  {
    [UsedImplicitly]
    public float Value;

    [UsedImplicitly]
    public CooldownChange()
    {
    }
  }

  [Affection]
  public class EffectDamage : ISavedComponent
  {
    [UsedImplicitly]
    public EffectDamage()
    {
    }
  }

  [Affection]
  public class Invulnerable : ISavedComponent
  {
    [UsedImplicitly]
    public Invulnerable()
    {
    }
  }

  [Affection]
  public class EffectImmune : ISavedComponent
  {
    [UsedImplicitly]
    public EffectImmune()
    {
    }
  }

  [Affection]
  public class Stun : ISavedComponent
  {
    [UsedImplicitly]
    public Stun()
    {
    }
  }

  [Affection]
  public class Silence : ISavedComponent
  {
    [UsedImplicitly]
    public Silence()
    {
    }
  }

  [Affection]
  public class Immortality : ISavedComponent
  {
    [UsedImplicitly]
    public Immortality()
    {
    }
  }

  [Affection]
  public class ParryHint : ISavedComponent
  {
    [UsedImplicitly]
    public ParryHint()
    {
    }
  }

  /// <summary>
  /// Holds an effect type id rather than an amount, unlike the other valued components here.
  /// </summary>
  [Affection]
  public class NextHitModifier : ISavedComponent
  {
    [UsedImplicitly]
    public EffectTypeId Value;

    [UsedImplicitly]
    public NextHitModifier()
    {
    }
  }

  [Affection]
  public class Unique : ISavedComponent
  {
    [UsedImplicitly]
    public Unique()
    {
    }
  }

  [Affection]
  public class ProcessingFinished : ISavedComponent
  {
    [UsedImplicitly]
    public ProcessingFinished()
    {
    }
  }

  [Affection]
  public class SetBonus : ISavedComponent
  {
    [UsedImplicitly]
    public SetBonus()
    {
    }
  }

  [Affection]
  public class RequestStatRecalculate : ISavedComponent
  {
    [UsedImplicitly]
    public RequestStatRecalculate()
    {
    }
  }

  [Affection]
  public class Destructed : ISavedComponent
  {
    [UsedImplicitly]
    public Destructed()
    {
    }
  }

  [Affection, Effect]
  public class ItemId : ISavedComponent
  {
    /// <summary>
    /// Non-unique index: several affection or effect entities can carry the same item id, and the
    /// generated lookup returns all of them.
    /// </summary>
    [EntityIndex]
    public Guid Value;

    [UsedImplicitly]
    public ItemId()
    {
    }
  }

  [Affection]
  public class AnimationStop : ISavedComponent
  {
    [UsedImplicitly]
    public AnimationStop()
    {
    }
  }
  
  public static class AffectionEntityExtensions
  {
    /// <summary>
    /// Spawns the prefab in FxPrefabPath and returns the same entity so calls can be chained;
    /// without a prefab path nothing is created.
    /// </summary>
    public static AffectionEntity CreateFx(this AffectionEntity affection)
    {
      if (!affection.hasFxPrefabPath)
        return affection;

      // An explicit WorldPosition wins; otherwise the target's Appearance transform position is
      // used, with its z dropped by the Vector3-to-Vector2 conversion. The fallback needs the
      // affection to have a Target with an Appearance.
      Vector2 position = affection.hasWorldPosition ? affection.WorldPosition : affection.Target.Appearance.transform.position;
      CreateEntity.AsEffectFx(affection.FxPrefabPath, position);

      return affection;
    }
    
    /// <summary>
    /// Follows the same chaining pattern as CreateFx: plays the sound at SoundFxPath only when that
    /// component is present, with no position involved.
    /// </summary>
    public static AffectionEntity CreateSoundFx(this AffectionEntity affection)
    {
      if (!affection.hasSoundFxPath)
        return affection;

      CreateEntity.AsEffectSoundFx(affection.SoundFxPath);

      return affection;
    }
  }
}
