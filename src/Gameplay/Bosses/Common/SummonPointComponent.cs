/*
 * Boss-context component wrapping one SummonPoint value for an ability entity.
 */
using CodeBase.Gameplay.Bosses.Common.Summon;
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class SummonPointComponent : IComponent {
    public SummonPoint Value;
  }
}
