/*
 * Entitas components for the spider fight: the leg an attack uses, boss and elemental burst flags,
 * a self-freeze count and a boss sequence pause marker.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.Challenge.ElementSpider;

namespace Gameplay.Bosses.Challenge.ElementSpider
{
  public class ElementSpiderComponents
  {
    /// <summary>
    /// Set from ElementSpiderBehaviour.ChosenLeg on attack setup. The parry system reads it to pick
    /// the backfire element.
    /// </summary>
    [Attack]
    public class ElementalLegComponent : IComponent
    {
      public ElementalLeg Value;
    }

    [Game, Unique]
    public class ElementSpiderBoss : IComponent
    {
      
    }
    
    [Game]
    public class UnderFireBurst : IComponent
    {
    }

    [Game]
    public class UnderIceBurst : IComponent
    {
    }

    [Game]
    public class UnderPoisonBurst : IComponent
    {
    }

    [Game]
    public class SelfFreezeCount : IComponent
    {
      public int Value;
    }
  }
}

namespace Gameplay.Bosses.AbilityScenarios
{
  [Boss]
  public class SequencePause : IComponent
  {
  }
}
