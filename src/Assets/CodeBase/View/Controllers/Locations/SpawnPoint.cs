/*
 * Base for spawn points that save a per-point Cleared flag. Each point needs a UniqueId, registers
 * with the progress service in OnStart, and unregisters on CleanUp or destroy. The flag is stored
 * in the dungeon state for the scene's name, keyed by that id. Subclasses decide what Cleared
 * means and what Respawn rebuilds.
 */
using Assets.CodeBase.Data;
using Assets.CodeBase.View.Controllers;
using Data.Services;
using Infrastructure.Progress;
using Infrastructure.Identifiers;

using UnityEngine;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Locations
{
  [RequireComponent(typeof(UniqueId))]
  public abstract class SpawnPoint : ControllerBase, ISavedProgress, ISavedProgressReader
  {
    private IProgressService _progressService;
    public bool PersistsAfterCheckpoint;
    protected UniqueId UniqueId { get; private set; }

    protected IProgressService ProgressService => _progressService;

    [Inject]
    public void Construct(IProgressService progressService) =>
      _progressService = progressService;

    protected override void OnAwake()
    {
      base.OnAwake();
      UniqueId = GetComponent<UniqueId>();
    }

    protected override void OnStart()
    {
      base.OnStart();
      _progressService.Register(this);
    }

    public abstract void Respawn();

    public virtual void LoadProgress(ProgressData progress)
    {
      // Keyed by scene name, so the same id in two scenes keeps separate flags.
      Cleared =
        progress.DungeonData
          .GetDungeonState(gameObject.scene.name)
          .IsCleared(UniqueId.Id);
    }

    public virtual void UpdateProgress(ProgressData progress)
    {
      progress.DungeonData
        .GetDungeonState(gameObject.scene.name)
        .SetCleared(UniqueId.Id, Cleared);
    }

    public override void CleanUp()
    {
      base.CleanUp();
      // Null-conditional because a point whose Construct never ran holds no service.
      _progressService?.Unregister(this);
    }

    protected override void OnDestroying()
    {
      base.OnDestroying();
      _progressService?.Unregister(this);
    }

    public virtual bool Cleared { get; set; }
  }
}
