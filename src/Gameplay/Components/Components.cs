/*
 * Declares Entitas component types for gameplay. Classes with no members act as presence-only
 * flags, while the rest carry one public Value field holding a float, string, color, int or game
 * type. The context attributes on each class list the contexts whose entities may carry that type,
 * so FxPrefabPath and SoundFxPath, for example, are available in three contexts. The two int
 * fields that carry index attributes let entities be looked up by value instead of by scanning.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Gameplay.EffectProcessing;

namespace Gameplay.Components
{
    /// <summary>
    /// Empty classes such as this one are what allow a single instance to be reused for every
    /// entity, as the shared static fields on GameEntity do.
    /// </summary>
    [Game]
    public class Active : IComponent
    {
    }

    [Game, Effect]
    public class AffectionFxPrefabPath : IComponent
    {
        public string Value;
    }

    [Game]
    public class AscendingItem : IComponent
    {
        public Assets.CodeBase.Gameplay.Mechanics.Items.Item Value;
    }

    [Game]
    public class DodgeSpellComponent : IComponent
    {
        public CodeBase.Gameplay.Mechanics.Skills.DodgeSpell Value;
    }

    [Game]
    public class EffectPrototype : IComponent
    {
        public Assets.CodeBase.StaticData.EntityIds.EffectTypeId Value;
    }

    [Effect]
    public class EnchantEffect : IComponent
    {
    }

    [Game]
    public class FxChromaticAberration : IComponent
    {
    }

    [Game, Effect]
    public class FxColorize : IComponent
    {
        public UnityEngine.Color Value;
    }

    [Game, Affection, Effect]
    public class FxPrefabPath : IComponent
    {
        public string Value;
    }

    [Game]
    public class FxRipple : IComponent
    {
    }

    [Game]
    public class HeatStep : IComponent
    {
        public float Value;
    }

    [Game, Effect]
    public class HeroWeaponFx : IComponent
    {
    }

    [Game]
    public class LastHeatAddedTime : IComponent
    {
        public float Value;
    }

    [Game, Effect]
    public class NailedPointIgnored : IComponent
    {
    }

    [Game]
    public class OverheatLevel : IComponent
    {
        public float Value;
    }

    [Game]
    public class OverheatMax : IComponent
    {
        public float Value;
    }

    [Game]
    public class ProjectileComponent : IComponent
    {
    }

    [Game]
    public class ReadyToVisualize : IComponent
    {
    }

    [Game]
    public class ScreenBorderFx : IComponent
    {
    }

    [Game, Affection, Effect]
    public class SoundFxPath : IComponent
    {
        public string Value;
    }

    [Game]
    public class SpellComponent : IComponent
    {
        public Assets.CodeBase.Gameplay.Mechanics.Skills.Spell Value;
    }

    [Game]
    public class SpellId : IComponent
    {
        /// <summary>
        /// As a primary index, each SpellId value can belong to at most one entity at a time.
        /// Entitas throws if a second entity is given a value that is already taken.
        /// </summary>
        [PrimaryEntityIndex] public int Value;
    }

    [Game, Attack, Affection, Effect]
    public class SpellLink : IComponent
    {
        /// <summary>
        /// A plain entity index allows many entities to share one Value, so within each of the four
        /// contexts listed, all entities with the same link number can be fetched together.
        /// </summary>
        [EntityIndex] public int Value;
    }

    [Effect]
    public class VibranceEffectComponent : IComponent
    {
    }

    [Game]
    public class VibranceSpellComponent : IComponent
    {
        public Assets.CodeBase.Gameplay.Mechanics.Skills.VibranceSpell Value;
    }
}
