/*
 * Targeting contract: perform an action, or apply one at a world position.
 */
using UnityEngine;

namespace Mechanics.Skills
{
  public interface ITargeting
  {
    void PerformAction();
    void Apply(Vector2 worldPos);
  }
}
