/*
 * An xNode graph asset holding a weapon's chain of move nodes.
 */
using UnityEngine;
using XNode;

namespace CodeBase.Gameplay.WeaponMoveSets
{
  [CreateAssetMenu(menuName ="Greedventory/Weapon Move Sequence", fileName = "moveSequence")]
  public class MoveSequence : NodeGraph
  {
  }
}
