using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.View.Abstract;
using Data.Stats;
using Gameplay.Combat.Attacks;
using Mechanics;

namespace Gameplay.EffectProcessing
{
  /// <summary>
  /// The producer of effects and attacks that come from the level itself (traps, bombs, zones)
  /// rather than from someone. It has no game entity; saves refer to it by its fixed Id, and
  /// nothing done to it changes anything.
  /// </summary>
  public class EnvironmentProducer : IAffectable
  {
    private static EnvironmentProducer _instance;
    public static EnvironmentProducer Instance => _instance ?? (_instance = new EnvironmentProducer());

    public Guid Id { get; } = new Guid("e7e7e7e7-0000-0000-0000-000000000001");
    public int Level { get; }
    public string Name => "Environment";
    public State State { get; } = new State();
    public IAppearance Appearance { get; } = new EmptyAppearance();
    public Dictionary<StatsMain, StatValue> MainStats { get; }
    public event Action<TakenDamage> DamageTaken;

    private EnvironmentProducer()
    {
      MainStats = Enum.GetValues(typeof(StatsMain)).Cast<StatsMain>().ToDictionary(x => x, x => new StatValue());
    }

    public float Rage { get; set; }
    public Substance Substance { get; }
    public Toughness Toughness { get; }
    public bool IsDead => false;
    public float CurrentHpPercentage => 1;
    public StatValue MaxHp => MainStats[StatsMain.MaxHp];
    public float CurrentHp => MaxHp.Base;
    public float Stamina => MaxStamina.Base;
    public StatValue MaxStamina => MainStats[StatsMain.MaxStamina];

    /// <summary>
    /// Reading Instance creates the producer; callers use this where it must exist before saved
    /// effects refer to it.
    /// </summary>
    public void EnsureExists()
    {
    }

    public void Interrupt() { }
    public void StopSimpleAttacks() { }
    public void ModifyCurrentHp(float value) { }
    public void ModifyMana(float value) { }
    public void ModifyStamina(float value) { }
    public float ApplyDamage(PerformedDamage performedDamage) => 0;
    public float CalculateDamage() => 0;
    public void Kill() { }
  }
}
