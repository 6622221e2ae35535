/*
 * Serializable door state holding a lock flag, a key item id and a seen flag.
 */
using System;
using Assets.CodeBase.StaticData.EntityIds;

namespace Data
{
  [Serializable]
  public class DoorState
  {
    public bool Locked;
    public ItemPrototypeId Key;
    public bool Seen;
  }
}
