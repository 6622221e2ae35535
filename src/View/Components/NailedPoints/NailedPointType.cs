/*
 * Kinds of nailed point: StickFx is 0, BodyPart is 1.
 */
namespace View.Components.NailedPoints
{
  public enum NailedPointType
  {
    StickFx = 0,
    BodyPart = 1
  }
}
