/*
 * Plain data holders: CooldownData keeps a list of CooldownSample entries, each pairing a type id
 * with its full and elapsed time.
 */
using System.Collections.Generic;

namespace Data.Cooldowns
{
  public class CooldownData
  {
    public List<CooldownSample> Cooldowns = new List<CooldownSample>();
  }

  public class CooldownSample
  {
    public int TypeId;
    public float FullTime;
    public float TimeElapsed;

    public CooldownSample(int typeId, float fullTime, float timeElapsed)
    {
      TypeId = typeId;
      FullTime = fullTime;
      TimeElapsed = timeElapsed;
    }
  }
}
