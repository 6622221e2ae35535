/*
 * Volumetrics quality levels from Performance (0) to Ultra (2).
 */
namespace Settings
{
  public enum VideoVolumetrics
  { 
    Performance, 
    Fine,
    Ultra
  }
}
