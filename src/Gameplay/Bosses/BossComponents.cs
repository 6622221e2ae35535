/*
 * Declares Entitas components in the Game context: empty flags recording which boss phase an
 * entity has entered, and components that each hold an HpPhaseCondition for the second, third or
 * fourth phase.
 */
using Gameplay.Bosses.PhaseConditions;

namespace Gameplay.Bosses
{
  /// <summary>
  /// Holds no data and is registered in both the Game and Boss contexts.
  /// </summary>
  [Game,Boss]
  public class BossDependant : Entitas.IComponent
  {
  }

  [Game]
  public class EnteredFirstPhase : Entitas.IComponent {}
  [Game]
  public class EnteredSecondPhase : Entitas.IComponent {}
  [Game]
  public class EnteredThirdPhase : Entitas.IComponent {}
  [Game]
  public class EnteredFourthPhase : Entitas.IComponent {}
  [Game]
  public class EnteredFifthPhase : Entitas.IComponent {}
  
  [Game]
  public class SecondPhaseHpCondition : Entitas.IComponent
  {
    public Gameplay.Bosses.PhaseConditions.HpPhaseCondition Value;
  }

  [Game]
  public class ThirdPhaseHpCondition : Entitas.IComponent
  {
    public Gameplay.Bosses.PhaseConditions.HpPhaseCondition Value;
  }

  [Game]
  public class FourthPhaseHpCondition : Entitas.IComponent
  {
    public Gameplay.Bosses.PhaseConditions.HpPhaseCondition Value;
  }
}
