/*
 * Declares the Entitas components for the mill boss fight. Flag components with no fields become
 * isX booleans on their entities, value components get Add and Replace methods, and the attributes
 * pick the context: Game, Boss or both. ActiveElement also raises a per-entity event that
 * ActiveElementListener subscribes to. The counter-spell and lightning components hold the
 * configuration that MasterOfTheMillBehaviour writes onto Boss entities.
 */
using Common;
using Common.Random;
using Entitas;
using Gameplay.Bosses;
using Entitas.CodeGeneration.Attributes;
using View.Components;

namespace CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill
{
    /// <summary>
    /// Unique, so the Game context holds at most one such entity and exposes it as a context-level
    /// flag, which WeatherConductor checks.
    /// </summary>
    [Game, Unique] public class MasterOfTheMillBoss : IComponent { }
    [Boss] public class CrowStormAbility : IComponent { }
    [Boss] public class EndCrowStormRequest : IComponent { }
    [Game] public class Transformed : IComponent { }
    [Game] public class MasterRaven : IComponent { }
    [Game] public class VesselRaven : IComponent { }

    [Game, Boss, Event(EventTarget.Self)]
    public class ActiveElement : IComponent
    {
        public global::Mechanics.Element Value;
    }

    [Boss] public class CounterSpellAbility : IComponent { }

    [Boss]
    public class BasicDamageEffectCounter : IComponent
    {
        public global::Gameplay.EffectProcessing.EffectDescription Value;
    }

    [Boss]
    public class BasicStatusCounter : IComponent
    {
        public global::Gameplay.EffectProcessing.EffectDescription Value;
    }

    [Boss]
    public class MirrorInstantEffectCounters : IComponent
    {
        public System.Collections.Generic.List<global::Assets.CodeBase.StaticData.EntityIds.EffectTypeId> Value;
    }

    [Boss]
    public class MirrorStatusCounters : IComponent
    {
        public System.Collections.Generic.List<global::Assets.CodeBase.StaticData.EntityIds.EffectTypeId> Value;
    }

    [Boss]
    public class CounterSpellGuardSpawnPoints : IComponent
    {
        public System.Collections.Generic.List<UnityEngine.Transform> Value;
    }

    [Boss]
    public class CounterSpellGuardPrefab : IComponent
    {
        public global::Assets.CodeBase.View.Controllers.Enemies.MinionController Value;
    }

    /// <summary>
    /// Entitas drops the Component suffix, so this is accessed as LightningSpawners and matched by
    /// BossMatcher.LightningSpawners.
    /// </summary>
    [Boss]
    public class LightningSpawnersComponent : IComponent
    {
        public RandomPicker<global::Assets.CodeBase.View.Components.Spawner> Value;
    }
    /// <summary>
    /// Lower and upper bounds for the per-check lightning chance; ArenaLightningsSystem moves
    /// between them according to the boss's current health.
    /// </summary>
    [Boss]
    public class LightningProcMin : IComponent
    {
        public float Value;
    }
    [Boss]
    public class LightningProcMax : IComponent
    {
        public float Value;
    }
}
