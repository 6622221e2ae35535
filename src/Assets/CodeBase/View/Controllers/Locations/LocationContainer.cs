/*
 * Holds one location's settings: music and ambient clips, rooms, the door schema and death tips.
 * It also keeps registries of enemy spawn points and player save points. On each enable it
 * configures the music and ambient services and applies the location's shader parameters. Spawn
 * points and save points register themselves. The registry is used to pick respawn positions and,
 * on resurrection, to respawn uncleared spawn points before raising OnPlayerRespawned.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using Assets.CodeBase.Data.World;
using CodeBase.Gameplay.DeathTips;
using Assets.CodeBase.View.Controllers.Locations;
using CodeBase.View.Controllers.Locations.Teleport;
using Infrastructure.Identifiers;
using Infrastructure.Services.AssetManagement;
using Sound;
using View.Controllers.Locations;
using View.SceneText;
using Zenject;
using System;
using Assets.CodeBase.Common.Extensions;
using System.Linq;
using Assets.CodeBase.StaticData;

namespace Assets.CodeBase.View.Controllers.Locations
{
  public class LocationContainer : ControllerBase
  {
    public LocationData Data;
    public Transform StartPoint;
    public TownPortalBack TownPortalPoint;

    public event Action OnPlayerRespawned;

    public AudioClip Ambient;
    public AudioClip MainTheme;
    public AudioClip[] CombatThemes;
    public Room[] Rooms;
    public GameObject VictoryAnnouncementPrefab;
    public DoorsSchema DoorsSchema;
    public List<DeathTipsId> DeathTipsIds;

    private readonly List<SpawnPoint> _spawnPoints = new List<SpawnPoint>();
    private readonly List<SavePoint> _playerRespawns = new List<SavePoint>();

    private MusicService _musicService;
    private AmbientService _ambientService;

    [Inject]
    private void Construct(MusicService musicService, AmbientService ambientService)
    {
      _ambientService = ambientService;
      _musicService = musicService;

      // Both stacks are cleared at injection, and again in each Init method after Setup.
      _musicService.ClearThemeStack();
      _ambientService.ClearAmbientStack();
    }

    protected override void OnEnabled()
    {
      InitMusicService();
      InitAmbientService();
      
      // This runs on every enable, not only the first.
      Data.ShaderParameters.Apply();
    }
    
    private void InitMusicService()
    {
      _musicService.Setup(MainTheme, CombatThemes);
      _musicService.ClearThemeStack();

      if (MainTheme != null)
        _musicService.PlayMainTheme();
      else
        _musicService.Mute();
    }

    private void InitAmbientService()
    {
      _ambientService.Setup(Ambient);
      _ambientService.ClearAmbientStack();

      if (MainTheme != null)
        _ambientService.PlayMainAmbient();
      else
        _ambientService.Mute();
    }

    protected override void OnDestroying()
    {
      _spawnPoints.Clear();
      base.OnDestroying();
    }
    /// <summary>
    /// Lock uses the scene name as the key for this location's saved dungeon state.
    /// </summary>
    public string LocationName => gameObject.scene.name;

    public Vector3 NearestRespawnPoint(Vector3 heroWorldPosition)
    {
      // Only activated save points are candidates, and the nearest is chosen by full 3D distance.
      // If none are activated or none are registered, StartPoint is used.
      var point = _playerRespawns
        .Where(x => x.Activated)
        .FindMin((x) => Vector3.Distance(heroWorldPosition, x.transform.position));

      if (point != null)
        return point.transform.position;
      else
        return StartPoint.transform.position;
    }
    public Vector3? FindRespawnPoint(string id)
    {
      // The result is null when no registered save point has this UniqueId.
      SavePoint savePoint = _playerRespawns.Find(x => x.GetComponent<UniqueId>().Id == id);
      return savePoint?.transform.position;
    }
    public SavePoint FindSavePoint(string id)
    {
      return _playerRespawns.Find(x => x.GetComponent<UniqueId>().Id == id);
    }
    public void RegisterSpawnPoint(SpawnPoint spawnPoint)
    {
      _spawnPoints.Add(spawnPoint);
    }
    public void UnregisterSpawnPoint(SpawnPoint spawnPoint)
    {
      _spawnPoints.Remove(spawnPoint);
    }
    public void RegisterPlayerSpawn(SavePoint spawnPoint)
    {
      _playerRespawns.Add(spawnPoint);
    }
    public void UnregisterPlayerSpawn(SavePoint spawnPoint)
    {
      _playerRespawns.Remove(spawnPoint);
    }
    public void PlayerResurrected()
    {
      // Uncleared spawn points respawn before listeners hear about the respawn. Cleared ones are
      // skipped.
      ResetSpawnPoints();
      OnPlayerRespawned?.Invoke();
    }
    private void ResetSpawnPoints()
    {
      foreach (var spawnPoint in _spawnPoints)
      {
        if (spawnPoint.Cleared)
          continue;

        spawnPoint.Respawn();
      }
    }
  }
}
