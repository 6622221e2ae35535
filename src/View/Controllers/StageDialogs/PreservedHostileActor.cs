/*
 * Plain data record for one hostile dialog actor. EnemyPackFromDialog captures it and keeps it in
 * dungeon progress to rebuild the actor's monster later.
 */
using System.Collections.Generic;
using Assets.CodeBase.StaticData.EntityIds;
using UnityEngine;

namespace View.Controllers.StageDialogs
{
  public class PreservedHostileActor
  {
    public MonsterTypeId MonsterTypeId;
    public Vector3 Position;
    public bool OverrideLoot;
    public List<ItemPrototypeId> ActorLoot;
    public bool OverrideGold;
    public int ActorGoldDrop;
    public bool NoDeathFx;

    public int RendererOrder;
    public string SortingLayer;
  }
}
