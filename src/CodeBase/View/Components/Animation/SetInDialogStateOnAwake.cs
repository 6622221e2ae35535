/*
 * After a 0.1 delay through Delay.For, puts the conductor into dialog mode and then into dialog
 * state State, in that order.
 */
using Assets.CodeBase.View.Controllers.Enemies;
using UnityEngine;

namespace CodeBase.View.Components.Animation
{
  public class SetInDialogStateOnAwake : MonoBehaviour
  {
    public EnemyConductor Conductor;
    public int State = 1;
        
    private void Start()
    {
      global::Common.Delay.For(0.1f, () =>
      {
        Conductor.SetInDialog(true);
        Conductor.EnterDialogState(State);
      });
    }
  }
}
