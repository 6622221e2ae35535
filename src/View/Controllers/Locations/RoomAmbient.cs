/*
 * Pushes the room's custom ambient clip to the ambient service while its Room is active and pops
 * it when the room deactivates. It follows the Room's ActiveChanged event from Awake until
 * destroy; without a clip it does nothing.
 */
using Sound;
using UnityEngine;
using Zenject;

namespace View.Controllers.Locations
{
	[RequireComponent(typeof(Room))]
	public class RoomAmbient : MonoBehaviour
	{
		public AudioClip CustomTheme;

		private Room _room;
		private AmbientService _ambientService;

		[Inject]
		private void Construct(AmbientService musicService)
		{
			_ambientService = musicService;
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
				_ambientService.PutCustomAmbient(CustomTheme);
			else
				_ambientService.PopCustomAmbient(CustomTheme);
		}
	}
}
