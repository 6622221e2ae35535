/*
 * Passes the MusicTheme clip to the injected MusicService and starts the main theme on every
 * enable; Construct must run before OnEnable, which uses the service.
 */
using UnityEngine;
using Zenject;
using Sound;

namespace Assets.CodeBase.Sound
{
    public class InitMusicTheme : MonoBehaviour
    {
        public AudioClip MusicTheme;

        private MusicService _musicService;

        [Inject]
        private void Construct(MusicService musicService) =>
            _musicService = musicService;

        private void OnEnable()
        {
            _musicService.Setup(MusicTheme);
            _musicService.PlayMainTheme();
        }
    }
}
