/*
 * Two string-keyed maps of point arrays, one for sprite hitboxes and one for custom hitboxes, both
 * created empty by the constructor.
 */
using System.Collections.Generic;

namespace Assets.CodeBase.Common
{
  public class HitboxPointsStorage
  {
    public Dictionary<string, Point[]> CustomHitBoxPoints;
    public Dictionary<string, Point[]> SpriteHitBoxPoints;

    public HitboxPointsStorage()
    {
      SpriteHitBoxPoints = new Dictionary<string, Point[]>();
      CustomHitBoxPoints = new Dictionary<string, Point[]>();
    }
  }
}
