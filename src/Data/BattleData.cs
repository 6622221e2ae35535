/*
 * Records two sets of battle ids, those the player has defeated and those that started from a
 * dialog, and answers membership checks on them. Each add method ignores an id already present or
 * one rejected by IsNullOrEmpty, and raises Updated only when a list actually grows.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;

namespace Data
{
  public class BattleData
  {
    public System.Action Updated;
    public List<string> DialogsTurnedToBattles;
    public List<string> DefeatedBattles;
    
    public BattleData()
    {
      DefeatedBattles = new List<string>();
      DialogsTurnedToBattles = new List<string>();
    }

    public void AddDialogsTurnedToBattle(string id)
    {
      if (DialogsTurnedToBattles.Contains(id) || id.IsNullOrEmpty())
        return;
      
      DialogsTurnedToBattles.Add(id);
      Updated?.Invoke();
    }
    
    public void AddDefeated(string id)
    {
      if (DefeatedBattles.Contains(id) || id.IsNullOrEmpty())
        return;
      
      DefeatedBattles.Add(id);
      Updated?.Invoke();
    }

    public bool IsDefeated(string id) => 
      DefeatedBattles.Contains(id);

    public bool HasStartedFromDialog(string id) =>
      DialogsTurnedToBattles.Contains(id);
  }
}
