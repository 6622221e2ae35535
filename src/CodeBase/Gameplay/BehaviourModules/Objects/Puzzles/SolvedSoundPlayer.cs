/*
 * Plays the solved sound through the injected sound service on request.
 */
using Assets.CodeBase.Sound;
using JetBrains.Annotations;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles {
  public class SolvedSoundPlayer : MonoBehaviour {
    private ISoundService _soundService;

    [Inject]
    private void Construct(ISoundService soundService) => 
      _soundService = soundService;

    /// <summary>
    /// The annotation marks this as called without a direct code reference.
    /// </summary>
    [UsedImplicitly]
    public void PlaySolvedSound() => 
      _soundService.PlaySolved();
  }
}
