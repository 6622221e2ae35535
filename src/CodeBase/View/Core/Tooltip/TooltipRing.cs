/*
 * Groups four UI images so they serialize as one unit.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CodeBase.View.Core.Tooltip  
{
  [Serializable]
  public class TooltipRing
  {
    public Image Frame;
    public Image Line;
    public Image Fill;
    public Image Placeholder;
  }
}
