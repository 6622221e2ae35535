/*
 * Sets up an enemy conductor whose dialog animations are an idle clip and a die clip. It also
 * exposes Deactivate, marked as used implicitly, to hide the object.
 */
using Assets.CodeBase.View.Controllers.Enemies;
using JetBrains.Annotations;
using UnityEngine;

namespace CodeBase.Gameplay.NPC
{
  public class DyingNPCConductor : EnemyConductor
  {
    /// <summary>
    /// Both arrays are sized to this count and share indexes. Slot 0 is idle and slot 1 is die; one
    /// array holds the parameter hash and the other holds the full Base Layer state hash.
    /// </summary>
    private const int AnimationsCount = 2;
    private readonly int _idle1StateHash = Animator.StringToHash("Base Layer.Idle");
    private readonly int _idleHash = Animator.StringToHash("Idle");

    private readonly int _dieStateHash = Animator.StringToHash("Base Layer.Die");
    private readonly int _dieHash = Animator.StringToHash("Die");

    protected override void OnAwake()
    {
      base.OnAwake();
      _dialogAnimations = new int[AnimationsCount];
      _dialogAnimationStates = new int[AnimationsCount];
      FillDialogAnimations();
      FillDialogAnimationStates();
    }

    private void FillDialogAnimations()
    {
      _dialogAnimations[0] = _idleHash;
      _dialogAnimations[1] = _dieHash;
    }

    private void FillDialogAnimationStates()
    {
      _dialogAnimationStates[0] = _idle1StateHash;
      _dialogAnimationStates[1] = _dieStateHash;
    }

    [UsedImplicitly]
    public void Deactivate() => 
      gameObject.SetActive(false);
  }
}
