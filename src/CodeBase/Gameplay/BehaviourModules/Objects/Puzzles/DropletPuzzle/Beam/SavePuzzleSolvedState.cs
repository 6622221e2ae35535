/*
 * Saves an ISolvable's Solved flag per scene under this object's UniqueId. Zenject calls
 * Construct, which caches the id and registers with the progress service. Awake falls back to an
 * ISolvable on the same object when none is assigned. LoadProgress leaves Solved as it is when no
 * entry exists, and UpdateProgress overwrites the entry.
 */
using Data.Services;
using Infrastructure.Identifiers;
using Infrastructure.Progress;
using Sirenix.OdinInspector;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam
{
  [RequireComponent(typeof(UniqueId))]
  public class SavePuzzleSolvedState : SerializedMonoBehaviour, ISavedProgress
  {
    /// <summary>
    /// Declared on a SerializedMonoBehaviour so that this interface-typed field can be assigned in
    /// the inspector.
    /// </summary>
    public ISolvable SolveCheck;
    private UniqueId _uniqueId;
    private IProgressService _progressService;
    
    [Inject]
    public void Construct(IProgressService progressService)
    {
      _uniqueId = GetComponent<UniqueId>();
      _progressService = progressService;
      _progressService.Register(this);
    }

    private void Awake()
    {
      if (SolveCheck == null)
        SolveCheck = GetComponent<ISolvable>();
    }

    private void OnDestroy() => 
      _progressService.Unregister(this);

    public void LoadProgress(Assets.CodeBase.Data.ProgressData progress)
    {
      if (progress.DungeonData.GetDungeonState(gameObject.scene.name)
        .SolvedStates.TryGetValue(_uniqueId.Id, out bool solved))
      {
        SolveCheck.Solved = solved;
      }
    }

    public void UpdateProgress(Assets.CodeBase.Data.ProgressData progress) =>
      progress.DungeonData.GetDungeonState(gameObject.scene.name)
        .SolvedStates[_uniqueId.Id] = SolveCheck.Solved;
  }
}
