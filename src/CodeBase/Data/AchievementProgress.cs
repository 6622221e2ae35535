/*
 * Saved progress for one achievement: the accumulated value and whether it has been fulfilled.
 */
using Assets.CodeBase.StaticData.EntityIds;

namespace CodeBase.Data
{
  public class AchievementProgress
  {
    public AchievementTypeId Id;
    public int CurrentValue;
    public bool Fulfilled;
  }
}
