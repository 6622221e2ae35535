/*
 * Destroys the object once DestructionDelta seconds have passed after its latest contact with the
 * "Floor" layer. Each new floor contact moves the deadline later. Update checks the deadline
 * against the game clock on every frame.
 */
using Assets.CodeBase.Common;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace Gameplay.Collisions
{
  public class SelfDestructOnFloorHit : ControllerBase
  {
    public  float DestructionDelta = 0.1f;
    private int    _floorLayer;
    /// <summary>
    /// -1 means no floor contact has happened yet, so Update does nothing until a collision sets a
    /// real time.
    /// </summary>
    private float _destructTime = -1f;

    public void OnCollisionEnter2D(Collision2D other)
    {
      if (other.gameObject.layer == _floorLayer)
      {
        _destructTime = Assets.CodeBase.Common.Game.Time.Current + DestructionDelta;
      }
    }

    protected override void OnAwake()
    {
      base.OnAwake();
      // The layer index is resolved once here rather than on every collision.
      _floorLayer = LayerMask.NameToLayer("Floor");
    }

    public override void Update()
    {
      if (_destructTime > 0 && _destructTime < Assets.CodeBase.Common.Game.Time.Current)
      {
        Destroy(gameObject);
      }
    }
  }
}
