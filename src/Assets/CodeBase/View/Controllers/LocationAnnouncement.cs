/*
 * Shows the injected location's announcement text with its animation and sound, unless the
 * location has no data or opts out.
 */
using Assets.CodeBase.View.Controllers.Locations;
using I2.Loc;
using TMPro;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.View.Controllers
{
  public class LocationAnnouncement : MonoBehaviour
  {
    public TextMeshProUGUI Text;
    public Localize Localize;
    public AudioSource Audio;
    public Animation Animation;
    
    private LocationContainer _location;

    [Inject]
    private void Construct(LocationContainer location) => 
      _location = location;

    public void Announce()
    {
      if (_location.Data == null)
      {
        Debug.LogWarning($"No LocationData on this LocationContainer", _location.gameObject);
        return;
      }

      if (_location.Data.NoAnnouncement)
        return;

      Text.text = _location.Data.Announcement;
      // Setting the term lets the Localize component translate the text again when the language
      // changes.
      Localize.Term = _location.Data.Announcement.mTerm;
      Animation.Play();
      Audio.Play();
    }
  }
}
