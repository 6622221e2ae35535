/*
 * Fixed static list of three save versions marked as ignored: Unknown, v0_9_7 and v0_9_8.
 */
using System.Collections.Generic;

namespace CodeBase.Data
{
  public class IgnoredProgressDataVersions
  {
    public static readonly List<ProgressDataVersion> IgnoredVersions = 
      new() {ProgressDataVersion.Unknown, ProgressDataVersion.v0_9_7, ProgressDataVersion.v0_9_8};
  }
}
