/*
 * Plays AudioSource on enable only if the enclosing Room is active. The Room is looked up once,
 * when Zenject injects Construct, so OnEnable relies on Construct having run.
 */
using View.Controllers.Locations;
using Zenject;

namespace CodeBase.View.Components.Sounds
{
  public class PlayIfRoomActive : UnityEngine.MonoBehaviour
  {
    private Room _room;

    public UnityEngine.AudioSource AudioSource;

    [Inject]
    private void Construct() =>
      _room = GetComponentInParent<Room>();

    private void OnEnable()
    {
      if (_room.Active) 
        AudioSource.Play();
    }
  }
}
