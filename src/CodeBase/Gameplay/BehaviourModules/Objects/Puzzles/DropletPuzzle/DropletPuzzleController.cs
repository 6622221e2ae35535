/*
 * Ties the droplet puzzle's parts together through the scheduler's events. Each color change
 * advances to the next cube in Cubes and tints the dice with that cube's color. Each emit plays
 * the dropper effect and then drops an uncolored droplet from the emitter. Activate starts the
 * scheduler once, Deactivate stops it and turns the colors back to None, and saved progress
 * decides at load time whether the puzzle starts by itself.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.View.Components;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Logic;
using Data.Services;
using Gameplay.BehaviourModules.Objects.Bombs;
using Infrastructure.Identifiers;
using Infrastructure.Progress;
using JetBrains.Annotations;
using UnityEngine;
using View.Components.VisualFx;
using Zenject;
using Random = System.Random;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle {
  [RequireComponent(typeof(UniqueId))]
  public class DropletPuzzleController : MonoBehaviour, IToggleable, IActivatable, ISavedProgress {
    public DropletPuzzleCube[] Cubes = Array.Empty<DropletPuzzleCube>();
    public DropletPuzzleDroplet Droplet;
    public Transform DropletEmitter;
    public DropletPuzzleScheduler Scheduler;
    public DropletPuzzleColorChanger ColorChanger;
    public VisualFx DropperFx;
    public SpriteFX DiceFX;
    public bool PlayOnAwake = true;
    
    private DropletPuzzleCube _activeCube;
    private bool _activated;
    /// <summary>
    /// -1 means no cube has been chosen yet, so the first color change lands on index 0.
    /// </summary>
    private int _activeIndex = -1;
    private readonly Random _random = new Random();
    private IProgressService _progressService;
    private UniqueId _uniqueId;
    
    [Inject]
    public void Construct(IProgressService progressService) {
      _progressService = progressService;
      _progressService.Register(this);
    }

    private void Awake() {
      _uniqueId = GetComponent<UniqueId>();
      // The droplet stays hidden until the first emit calls Drop, which activates it again.
      Droplet.gameObject.SetActive(false);
      Scheduler.OnChangeColor += ChangeColor;
      Scheduler.OnEmit += EmitDrop;
    }

    private void ActivateSchedule() {
      // Keeps repeated Activate calls from starting the scheduler and the dice effect a second
      // time.
      if (_activated)
        return;

      _activated = true;
      Scheduler.Activate();
      DiceFX.Play();
    }
    
    public void Activate() => 
      ActivateSchedule();

    public void Deactivate() {
      _activated = false;
      Scheduler.Deactivate();
      ColorChanger.ChangeColor(PuzzleColor.None);
      DiceFX.Terminate();
    }
    
    [UsedImplicitly]
    public void ResetAllCubes() {
      var checker = GetComponent<DropletPuzzleChecker>();
      if (checker)
        checker.ResetState();

      foreach (DropletPuzzleCube cube in Cubes) 
        cube.ResetCubeGrade();
    }

    public bool IsActivated() => 
      _activated;

    public void LoadProgress(ProgressData progress) {
      // Only a stored entry for this UniqueId in the current scene's dungeon state changes
      // anything. A solved puzzle (true) clears PlayOnAwake and disables ToggleByAttack, while a
      // missing entry or false keeps the inspector settings.
      if (progress.DungeonData.GetDungeonState(gameObject.scene.name).SolvedStates.TryGetValue(_uniqueId.Id, out bool state)) {
        PlayOnAwake &= !state;
        ToggleByAttack toggleByAttack = GetComponent<ToggleByAttack>();
        if (toggleByAttack)
          toggleByAttack.enabled = !state;
      }
      
      if (PlayOnAwake)
        Activate();
    }

    public void UpdateProgress(ProgressData progress) {}

    private void ChangeColor() {
      NextCube();
      ColorChanger.ChangeColor(_activeCube.PuzzleColor);
    }

    private void NextCube() {
      // Cycles in order: with three cubes the index runs -1, 0, 1, 2, 0. Cubes must not be empty,
      // since integer modulo by zero throws.
      _activeIndex = (_activeIndex + 1) % Cubes.Length;
      _activeCube = Cubes[_activeIndex];
    }

    private void NextRandomCube() {
      int maxRandomNumber = _activeIndex == -1 ? Cubes.Length : Cubes.Length - 1;
      int random = 1 + _random.Next(maxRandomNumber);
      _activeIndex = (_activeIndex + random) % Cubes.Length;
      _activeCube = Cubes[_activeIndex];
    }

    private void EmitDrop() => 
      DropperFx.Play(PlaceDroplet);

    private void PlaceDroplet() {
      // The droplet carries no color until it passes the dice, and a cube ignores an uncolored
      // droplet.
      Droplet.SetPuzzleColor(PuzzleColor.None);
      Droplet.Drop(DropletEmitter.position.Z(Droplet.transform.position.z));
    }

    private void OnDestroy() {
      Scheduler.OnChangeColor -= ChangeColor;
      Scheduler.OnEmit -= EmitDrop;
    }
  }
}
