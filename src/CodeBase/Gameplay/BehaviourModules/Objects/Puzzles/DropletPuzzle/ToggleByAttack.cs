/*
 * Flips an IToggleable when the attack button is released with the pointer over this collider.
 * Zenject injects the input service and camera controller. Construct takes the game camera from
 * the controller and the IToggleable from this object. On a hit, the DOTween hit animations
 * restart and the toggle switches to its opposite state.
 */
using System.Collections.Generic;
using Sirenix.Utilities;
using Assets.CodeBase.View.Controllers.MainCamera;
using DG.Tweening;
using Gameplay.BehaviourModules.Objects.Bombs;
using Infrastructure.InputService;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle
{
  [RequireComponent(typeof(IToggleable))]
  public class ToggleByAttack : MonoBehaviour
  {
    public Collider2D Collider2D;
    public List<DOTweenAnimation> AnimationsOnHit;

    private IToggleable _toggleable;
    private InputService _inputService;
    private Camera _camera;
    
    [Inject]
    private void Construct(InputService inputService, CameraController controller)
    {
      _inputService = inputService;
      _camera = controller.Camera.GameCamera;
      _toggleable = GetComponent<IToggleable>();
    }

    private void Update()
    {
      // The pointer's screen position is turned into a world point through the game camera, and
      // OverlapPoint tests only its x and y.
      if (_inputService.GetAttackButtonUp &&
          Collider2D.OverlapPoint(_camera.ScreenToWorldPoint(_inputService.MousePosition)))
      {
        Toggle();
      }
    }

    private void Toggle()
    {
      if (!AnimationsOnHit.IsNullOrEmpty())
      {
        foreach (DOTweenAnimation anim in AnimationsOnHit)
        {
          // DORestart replays each animation from its start, even if it is partway through.
          anim.DORestart();
        }
      }

      if (_toggleable.IsActivated())
      {
        _toggleable.Deactivate();
      }
      else
      {
        _toggleable.Activate();
      }
    }
  }
}
