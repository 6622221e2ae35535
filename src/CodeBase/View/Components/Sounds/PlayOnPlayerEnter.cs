/*
 * Plays a random sound when a collider on the PlayerTrigger layer enters this object's 2D trigger.
 */
using Assets.CodeBase.Common.Extensions;

namespace CodeBase.View.Components.Sounds
{
  public class PlayOnPlayerEnter : UnityEngine.MonoBehaviour
  {
    public global::View.Components.Sounds.PlayRandomSound PlayRandomSound;

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset, which prefills
    /// PlayRandomSound from the same GameObject.
    /// </summary>
    private void Reset() => 
      PlayRandomSound = GetComponent<global::View.Components.Sounds.PlayRandomSound>();

    public void OnTriggerEnter2D(UnityEngine.Collider2D collision)
    {
      if (!PlayerEntered(collision))
        return;

      OnPlayerEnters();
    }

    private void OnPlayerEnters() => 
      PlayRandomSound.Play();

    private static bool PlayerEntered(UnityEngine.Collider2D collision) =>
      collision.IsOfLayer("PlayerTrigger");
  }
}
