/*
 * Enable and Disable switch the assigned 3D BoxCollider on or off.
 */
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects
{
  public class MovementBlock : MonoBehaviour
  {
    public BoxCollider _collider;
    
    public void Enable() => 
      _collider.enabled = true;

    public void Disable() => 
      _collider.enabled = false;
  }
}
