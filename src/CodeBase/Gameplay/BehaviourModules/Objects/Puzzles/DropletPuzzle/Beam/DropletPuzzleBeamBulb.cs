/*
 * Turns a group of objects on or off as a bulb state and saves that state per scene under the
 * object's UniqueId. Zenject calls Construct, which registers the component with the progress
 * service so it receives LoadProgress and UpdateProgress. OnDestroy unregisters it. Awake applies
 * ActivatedOnAwake. If the object is inactive in the hierarchy, TurnOn and TurnOff also rewrite
 * ActivatedOnAwake, so a later Awake restores the latest state rather than the inspector default.
 */
using Common;
using Data.Services;
using Infrastructure.Identifiers;
using Infrastructure.Progress;
using JetBrains.Annotations;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam
{
  [RequireComponent(typeof(UniqueId))]
  public class DropletPuzzleBeamBulb : MonoBehaviour, ISavedProgress
  {
    public bool ActivatedOnAwake = true;
    public GameObject[] TurnOnObjects = new GameObject[] { };
    /// <summary>
    /// Holds the state that UpdateProgress writes; TurnOn and TurnOff keep it current.
    /// </summary>
    private bool _turnedOn;

    /// <summary>
    /// GetComponent runs on every access; RequireComponent guarantees the component exists.
    /// </summary>
    private UniqueId UniqueId => GetComponent<UniqueId>();

    private IProgressService _progressService;

    [Inject, UsedImplicitly]
    public void Construct(IProgressService progressService)
    {
      _progressService = progressService;
      _progressService.Register(this);
    }

    private void Awake() =>
      RefreshState(ActivatedOnAwake);

    public void TurnOff()
    {
      foreach (var turnOnObject in TurnOnObjects)
      {
        turnOnObject.SetActive(false);
      }

      DeactivateOnAwakeWhenTurnedOffWhileInactive();
      _turnedOn = false;
    }

    public void TurnOn()
    {
      foreach (var turnOnObject in TurnOnObjects)
      {
        turnOnObject.SetActive(true);
      }

      ActivateOnAwakeWhenTurnedOnWhileInactive();
      _turnedOn = true;
    }

    /// <summary>
    /// After the delay the bulb turns off, and the wait runs as a coroutine hosted by this
    /// component.
    /// </summary>
    public void TurnOffDelayed(float delay) =>
      Delay.WithCoroutineFor(delay, this)
        .Done(TurnOff);

    private void ActivateOnAwakeWhenTurnedOnWhileInactive()
    {
      if (gameObject.activeInHierarchy == false)
        ActivatedOnAwake = true;
    }

    private void DeactivateOnAwakeWhenTurnedOffWhileInactive()
    {
      if (gameObject.activeInHierarchy == false)
        ActivatedOnAwake = false;
    }

    private void RefreshState(bool activated)
    {
      if (activated)
        TurnOn();
      else
        TurnOff();
    }

    public void LoadProgress(Assets.CodeBase.Data.ProgressData progress)
    {
      // When the scene has no saved entry for this id, the state Awake applied is left in place.
      if (progress.DungeonData.GetDungeonState(gameObject.scene.name)
        .TurnedOnStates.TryGetValue(UniqueId.Id, out bool activated))
      {
        RefreshState(activated);
      }
    }

    public void UpdateProgress(Assets.CodeBase.Data.ProgressData progress) =>
      progress.DungeonData.GetDungeonState(gameObject.scene.name)
        .TurnedOnStates[UniqueId.Id] = _turnedOn;

    private void OnDestroy() =>
      _progressService.Unregister(this);
  }
}
