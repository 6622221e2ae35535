/*
 * Calls Destroy on its own GameObject whenever enabled; ExecuteInEditMode makes OnEnable run in
 * the editor too.
 */
using UnityEngine;

namespace Assets.Tools.EditorTooling
{
  [ExecuteInEditMode]
  public class DestroyOnPlaymodeEnter : MonoBehaviour
  {
    private void OnEnable() => Destroy(gameObject);
  }
}
