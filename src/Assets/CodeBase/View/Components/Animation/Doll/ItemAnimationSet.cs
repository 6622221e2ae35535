/*
 * Stores per-part clip sets as an asset. For returns the first ClipSet whose Part.Is the requested
 * part, and null for a null asset or when nothing matches.
 */
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using UnityEngine;

namespace Assets.CodeBase.View.Components.Animation.Doll
{
  [CreateAssetMenu(fileName = "itemAnimation", menuName = "Item Animation")]
  public class ItemAnimationSet : ScriptableObject
  {
    public ClipSet[] ClipSets;
  }

  public static class ItemAnimationExtensions
  {
    public static ClipSet For(this ItemAnimationSet itemAnimationSet, DollPart dollPart)
    {
      if (itemAnimationSet == null) return null;

      return itemAnimationSet.ClipSets.FirstOrDefault(c => c.Part.Is(dollPart));
    }
  }
}
