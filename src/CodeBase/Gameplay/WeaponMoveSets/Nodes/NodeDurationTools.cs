/*
 * Declares an empty class with no fields or methods.
 */
namespace CodeBase.Gameplay.WeaponMoveSets.Nodes
{
  public class NodeDurationTools
  {
  }
}
