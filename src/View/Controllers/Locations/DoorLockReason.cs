/*
 * Reasons a door is locked; Locked is 0 and the default.
 */
namespace View.Controllers.Locations
{
  public enum DoorLockReason
  {
    Locked,
    OpensFromOtherSide,
    CurrentlyNotOperable
  }
}
