/*
 * Turns the MinionController's MonsterKilled event into a promise. OnAwake creates the promise
 * before subscribing, Report resolves it, and CleanUp unsubscribes.
 */
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using RSG;
using View.Controllers.Enemies;

namespace CodeBase.View.Controllers.Enemies
{
  public class KillReporter : ControllerBase
  {
    public MinionController MinionController;
    
    private Promise _killedPromise;
    public IPromise KilledPromise => _killedPromise;

    protected override void OnAwake()
    {
      base.OnAwake();
      Refresh();
      MinionController.MonsterKilled += Report;
    }

    /// <summary>
    /// Swaps in a new pending promise. Code that read KilledPromise earlier still holds the old
    /// instance and must read it again after a refresh.
    /// </summary>
    public void Refresh()
    {
      _killedPromise = new Promise();
    }

    private void Report(MonsterKilledArgs a)
    {
      _killedPromise.Resolve();
    }

    public override void CleanUp()
    {
      base.CleanUp();
      MinionController.MonsterKilled -= Report;
    }
  }
}
