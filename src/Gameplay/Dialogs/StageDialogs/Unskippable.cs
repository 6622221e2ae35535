/*
 * Entitas flag component in the Game context with no data, so its presence alone marks an entity.
 */
using Entitas;

namespace Gameplay.Dialogs.StageDialogs
{
  [Game]
  public class Unskippable : IComponent
  {
  }
}
