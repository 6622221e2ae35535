using System;
using Assets.CodeBase.View.UI;
using UnityEngine;
using Cursor = Assets.CodeBase.View.UI.Cursor;

namespace CodeBase.Gameplay.Combat.HeroAttacks.Services
{
  /// <summary>
  /// Bridges raw attack input to the attack logic through events and keeps shared per-attack data
  /// such as the last fast attack time and the aim point.
  /// </summary>
  public class AttackInput : IAttackInput
  {
    private readonly Cursor _cursor;
    public event Action OnCharging;
    public event Action OnChargeReleased;
    public event Action OnFastAttackStart;
    public event Action OnFastAttackStop;

    public float LastFastAttackTime { get; set; }
    
    //Every fast attack requires riposte to be checked. If until the next attack registered we get a riposte hit, then we play riposte animation instead of fast.
    public bool CheckForRiposteForNextMove { get; set; }
    /// <summary>
    /// Starts at positive infinity so no real position is reported before the cursor has been
    /// captured.
    /// </summary>
    public Vector3 ActiveAttackPosition { get; set; } = Vector3.positiveInfinity;
    public Vector3 CursorWorldPosition => _cursor.WorldPosition;

    public AttackInput(Cursor cursor) => 
      _cursor = cursor;

    public void ReportCharging() =>
      OnCharging?.Invoke();

    public void ReportChargeReleased() =>
      OnChargeReleased?.Invoke();

    public void ProcessFastAttackStart() =>
      OnFastAttackStart?.Invoke();

    public void ProcessFastAttackStop() =>
      OnFastAttackStop?.Invoke();

    public void SetCursorPositionAsAttackPosition() =>
      ActiveAttackPosition = CursorWorldPosition;
    
    /// <summary>
    /// Resetting only recaptures the cursor position; the last fast attack time and the riposte
    /// flag keep their values.
    /// </summary>
    public void Reset()
    {
      SetCursorPositionAsAttackPosition();
    }
  }
}
