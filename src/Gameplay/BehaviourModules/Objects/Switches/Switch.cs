/*
 * Clickable lever built on Lock. A click passes the dead, distance, lock and cooldown checks, then
 * ToggleSwitch sets the animator parameters. The animator reports the state it enters back through
 * SetState, which updates State and raises Switched. State therefore changes when the animation
 * arrives, not when the click is accepted. ReturnToUp makes the lever spring back: reaching the
 * down state immediately toggles it up again.
 */
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Locations;
using Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using View.Abstract;
using View.Controllers.Locations;

namespace Gameplay.BehaviourModules.Objects.Switches
{
  public class Switch : Lock, IAnimationConductor
  {
    private readonly int _switchedDown = Animator.StringToHash("switchedDown");
    private readonly int _switched = Animator.StringToHash("switched");
    private readonly int _reset = Animator.StringToHash("reset");
    public Animator Animator;
    public PointerInteractor Interactor;
    /// <summary>
    /// Full-path hashes that include the layer name, compared with the hash passed into SetState.
    /// </summary>
    private readonly int _switchDownHash = Animator.StringToHash("Base Layer.switchDown");
    private readonly int _switchUpHash = Animator.StringToHash("Base Layer.switchUp");
    private readonly int _resetHash = Animator.StringToHash("Base Layer.reset");
    public SwitchedEvent Switched;
    private bool _onCooldown = false;
    public float ClickCooldown = 0.75f;
    public bool ReturnToUp = false;
    /// <summary>
    /// Set only in SetState, from the animator state that was reached.
    /// </summary>
    public SwitchState State { get; private set; }

    protected override void OnStart()
    {
      base.OnStart();
      
      // Subscribed in OnStart and removed in CleanUp.
      Interactor.Clicked += Clicked;
    }

    public void ResetToDefault()
    {
      // Only fires the trigger; State becomes Up once the animator enters the reset state.
      Animator.SetTrigger(_reset);
    }

    public void SetState(int currentStateHash)
    {
      // Entering the reset state sets Up without raising Switched.
      if (currentStateHash == _resetHash)
      {
        State = SwitchState.Up;
        return;
      }

      if (currentStateHash == _switchDownHash)
      {
        State = SwitchState.Down;
        
        if (ReturnToUp)
        {
          // Starts toggling back up and skips Switched for Down; Switched(Up) is raised once the
          // up state is reached. This toggle also starts the cooldown.
          this.ToggleSwitch();
          return;
        }
      }
      else if (currentStateHash == _switchUpHash)
      {
        State = SwitchState.Up;
      }
      
      // Raised for Down when not springing back, for Up, and for any other hash, with State left
      // unchanged in that last case.
      Switched?.Invoke(State);
    }

    public override void CleanUp()
    {
      base.CleanUp();
      
      Interactor.Clicked -= Clicked;
    }

    public void ReportStateExit(int currentStateHash)
    {
    }

    public override void Unlock()
    {
      // Clears the flag and shows a yellow message at the switch, without calling the base Unlock.
      Locked = false;
      
      SceneTextMaker.ObjectMessage("SceneMessag/Operable".LocalizeOrWarnAndUseTerm(),
                                   Color.yellow,
                                   transform.position);
    }

    /// <summary>
    /// Public entry that performs no checks of its own; Clicked runs the checks before calling it.
    /// </summary>
    public void ToggleSwitch()
    {
      // The bool is set to the opposite of the current State: Up sets switchedDown to true and
      // Down sets it to false.
      Animator.SetTrigger(_switched);

      if (State == SwitchState.Down)
      {
        Animator.SetBool(_switchedDown, false);
      }
      
      if (State == SwitchState.Up)
      {
        Animator.SetBool(_switchedDown, true);
      }

      PutOnToggleCooldown();
    }

    private void Clicked()
    {
      // The order of checks decides which message appears: a too-far click on a locked switch
      // reports distance, not the lock.
      if (Player.IsDead)
        return;
      
      if (IsPlayerTooFar())
      {
        Assets.CodeBase.Common.Game.Sound.SoundUI.Play(Sound.GeneralSoundClip.TooFar);
        SceneTextMaker.ObjectMessage("SceneMessag/TooFar".LocalizeOrWarnAndUseTerm(),
                                     Color.red,
                                     transform.position);
        return;
      }
      
      if (Locked)
      {
        SceneTextMaker.ObjectMessage(LockMessage(),
                                     Color.red,
                                     transform.position);
        return;
      }

      if (_onCooldown)
      {
        SceneTextMaker.ObjectMessage("SceneMessag/NotReady".LocalizeOrWarnAndUseTerm(),
                                     Color.red,
                                     transform.position);
        return;
      }
      
      this.ToggleSwitch();
    }

    private void PutOnToggleCooldown()
    {
      _onCooldown = true;
      // Delay clears the flag after ClickCooldown; until then, clicks show the not-ready message.
      Delay.WithCoroutineFor(ClickCooldown, this, () => _onCooldown = false);
    }
  }
}
