/*
 * Tracks whether a room is the active one and whether the player has ever seen it, saving the seen
 * flag per scene under the room's unique id. Awake gathers the room's doors, gates, campfires,
 * checkpoints and save-menu portals from its children. After injection, Initialize registers with
 * the progress service and re-evaluates activity whenever the parallax grip's active background
 * changes or loading finishes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Assets.CodeBase;
using Assets.CodeBase.Data;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Core.Parallax;
using Data.Services;
using Infrastructure.Identifiers;
using Infrastructure.Progress;
using UnityEngine;
using Zenject;

namespace View.Controllers.Locations
{
	[RequireComponent(typeof(UniqueId))]
	public class Room : MonoBehaviour, ISavedProgress, IInitializable
	{
		public static event Action ActiveRoomChanged;
		public event Action BecameSeen;
		public event Action ActiveChanged;
		
		public ParallaxBackground Background;

		private UniqueId _uniqueId;
		private IProgressService _progressService;
		private Assets.CodeBase.View.Core.Parallax.ParallaxGrip _parallaxGrip;
		private bool _active;

		private List<SaveMenuInteractor> _portal;
		private List<Door> _doors;
		private List<Gate> _gates;
		private List<Campfire> _campfires;
		private List<Checkpoint> _wounds;

		public bool Seen { get; private set; }

		public ReadOnlyCollection<Door> Doors => _doors.AsReadOnly();
		public ReadOnlyCollection<Gate> Gates => _gates.AsReadOnly();
		public ReadOnlyCollection<Campfire> Campfires => _campfires.AsReadOnly();
		public ReadOnlyCollection<Checkpoint> Wounds => _wounds.AsReadOnly();
		public ReadOnlyCollection<SaveMenuInteractor> Portals => _portal.AsReadOnly();
		public Floor Floor { get; private set; }

		public bool Active
		{
			get => _active;
			private set
			{
				// Events fire only on a real change. ActiveChanged comes first, and the static
				// ActiveRoomChanged is raised only when a room becomes active.
				if (_active == value)
					return;
				
				_active = value;
				ActiveChanged?.Invoke();
				
				if (_active)
					ActiveRoomChanged?.Invoke();
			}
		}

		private void Reset()
		{
			Background = GetComponent<ParallaxBackground>();
		}

		[Inject]
		private void Construct(IProgressService progressService, Assets.CodeBase.View.Core.Parallax.ParallaxGrip parallaxGrip)
		{
			_parallaxGrip = parallaxGrip;
			_progressService = progressService;
		}

		public void Initialize()
		{
			_progressService.Register(this);

			_parallaxGrip.OnActiveBackgroundChanged += CheckActive;
			_progressService.LoadingFinished += CheckActive;

			CheckActive();
		}

		private void Awake()
		{
			_uniqueId = GetComponent<UniqueId>();
			_doors = GetComponentsInChildren<Door>().ToList();
			_gates = GetComponentsInChildren<Gate>().ToList();
			_campfires = GetComponentsInChildren<Campfire>().ToList();
			// Checkpoints that also carry a SaveMenuInteractor are left out here because they are
			// listed as portals.
			_wounds = GetComponentsInChildren<Checkpoint>().Where(x => !x.gameObject.GetComponent<SaveMenuInteractor>()).ToList();
			_portal = GetComponentsInChildren<SaveMenuInteractor>().ToList();
			Floor = GetComponentInChildren<Floor>();
		}

		private void CheckActive()
		{
			// Active means this room's background is the grip's active one. Seen is set the first
			// time the room is active, and BecameSeen fires only then.
			Active = _parallaxGrip.ActiveBackground == Background;

			if (Active == false)
				return;
			
			if (Seen)
				return;
			
			Seen = true;
			BecameSeen?.Invoke();
		}

		public void LoadProgress(ProgressData progress)
		{
			// A room missing from the saved dictionary reads as unseen; loading sets Seen without
			// raising BecameSeen.
			progress.DungeonData.GetDungeonState(gameObject.scene.name).RoomSeen.TryGetValue(_uniqueId.Id, out bool seen);
			Seen = seen;
		}

		public void UpdateProgress(ProgressData progress)
		{
			progress.DungeonData.GetDungeonState(gameObject.scene.name).RoomSeen[_uniqueId.Id] = Seen;
		}
	}
}
