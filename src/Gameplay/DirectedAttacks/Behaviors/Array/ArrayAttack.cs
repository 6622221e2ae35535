/*
 * Serializable pairing of a directed attack setup with a delay; the parameterless constructor lets
 * serialization create empty entries.
 */
namespace Gameplay.DirectedAttacks.Behaviors.Array
{
  [System.Serializable]
  public class ArrayAttack
  {
    public DirectedAttackSetup Attack;
    public float Delay;

    public ArrayAttack(DirectedAttackSetup attack, float delay)
    {
      Attack = attack;
      Delay = delay;
    }

    public ArrayAttack()
    {
    }
  }
}
