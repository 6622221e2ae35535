/*
 * Shows timing hints on the cursor. Between Initialize and Dispose, starting a fast attack calls
 * Cancel, which sets IsCancelled and hides the cursor hint. Reset clears the flag, and
 * MoveStateTimer calls it both on WindUp and before playing a hint.
 */
using System;
using Assets.CodeBase.View.UI;
using Zenject;

namespace CodeBase.Gameplay.Combat.HeroAttacks.Services
{
  public class TimedHintService : ITimingHintService, IInitializable, IDisposable
  {
    private readonly ICursor _cursor;
    private readonly IAttackInput _attackInput;

    public bool IsCancelled { get; private set; }

    public TimedHintService(Cursor cursor, IAttackInput attackInput)
    {
      _cursor = cursor;
      _attackInput = attackInput;
    }

    public void PlayTimingHint() =>
      _cursor.PlayTimingHint();
 
    public void Cancel()
    {
      IsCancelled = true;
      _cursor.CancelTimingHint();
    }

    public void Initialize() =>
      _attackInput.OnFastAttackStart += Cancel;

    public void Reset() =>
      IsCancelled = false;

    public void Dispose() => 
      _attackInput.OnFastAttackStart -= Cancel;
  }
}
