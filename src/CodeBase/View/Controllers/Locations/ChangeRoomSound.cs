/*
 * When enabled, this replaces the custom theme of the linked room ambient and room music
 * components with the assigned clips and tells each one to re-apply its room state; either link
 * may be left empty and is then skipped.
 */
using UnityEngine;
using View.Controllers.Locations;

namespace CodeBase.View.Controllers.Locations
{
    public class ChangeRoomSound : MonoBehaviour
    {
        public RoomAmbient RoomAmbient;

        public AudioClip NewAmbient;

        public RoomMusicTheme RoomMusic;

        public AudioClip NewRoomMusic;


        private void OnEnable()
        {
            ChangeAmbient();
            ChangeMusic();
        }
        
        private void ChangeAmbient()
        {
            if (RoomAmbient != null)
            {
                RoomAmbient.CustomTheme = NewAmbient;
                RoomAmbient.RoomOnActiveChanged();
            }        
        }

        private void ChangeMusic()
        {
            if (RoomMusic != null)
            {
                RoomMusic.CustomTheme = NewRoomMusic;
                RoomMusic.RoomOnActiveChanged();
            }
        
        }
    }
}
