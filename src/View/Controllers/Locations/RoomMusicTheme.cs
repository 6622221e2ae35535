/*
 * Pushes the room's custom music theme to the music service while its Room is active and pops it
 * when the room deactivates. It follows the Room's ActiveChanged event from Awake until destroy;
 * without a clip it does nothing.
 */
using Sound;
using UnityEngine;
using Zenject;

namespace View.Controllers.Locations
{
	[RequireComponent(typeof(Room))]
	public class RoomMusicTheme : MonoBehaviour
	{
		public AudioClip CustomTheme;

		private Room _room;
		private MusicService _musicService;

		[Inject]
		private void Construct(MusicService musicService)
		{
			_musicService = musicService;
		}

		private void Awake()
		{
			_room = GetComponent<Room>();
			_room.ActiveChanged += RoomOnActiveChanged;
		}

		private void OnDestroy()
		{
			_room.ActiveChanged -= RoomOnActiveChanged;
		}

		public void RoomOnActiveChanged()
		{
			if (!CustomTheme)
				return;

			if (_room.Active)
				_musicService.PutCustomTheme(CustomTheme);
			else
				_musicService.PopCustomTheme(CustomTheme);
		}
	}
}
