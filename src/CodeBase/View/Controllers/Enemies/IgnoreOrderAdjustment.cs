/*
 * Declares no members, so adding it only marks a GameObject with this component type.
 */
using UnityEngine;

namespace CodeBase.View.Controllers.Enemies
{
  public class IgnoreOrderAdjustment : MonoBehaviour
  {
  }
}
