/*
 * Spawn point that, when the player's trigger collider enters, marks itself cleared and raises the
 * shared trader progress level to at least its own value.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.View.Controllers.Locations;
using UnityEngine;

namespace Data.Trade
{
  public class TraderProgressLevelTrigger : SpawnPoint
  {
    public int TraderProgressLevel;
    
    public void OnTriggerEnter2D(Collider2D collision)
    {
      if (PlayerEntered(collision)) 
        OnPlayerEnter();
    }

    private void OnPlayerEnter()
    {
      Cleared = true;
      var progress = ProgressService.Progress;
      // Mathf.Max only ever raises the level: with a current level of 3 and a trigger of 2, the
      // level stays 3.
      progress.TraderProgressData.CurrentProgressLevel = Mathf.Max(progress.TraderProgressData.CurrentProgressLevel,
        TraderProgressLevel);
      Debug.Log($"Current trader level = {progress.TraderProgressData.CurrentProgressLevel}");
    }

    private static bool PlayerEntered(Collider2D collision) =>
      collision.IsOfLayer("PlayerTrigger");

    public override void LoadProgress(ProgressData progress)
    {
      base.LoadProgress(progress);

      // A trigger already cleared in loaded progress is deactivated, so it cannot fire again.
      if (Cleared)
        this.DeactivateGameObject<TraderProgressLevelTrigger>();
    }

    public override void Respawn()
    {
      
    }
  }
}
