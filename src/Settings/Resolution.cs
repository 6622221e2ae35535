/*
 * Three resolution options, implicitly numbered 0 to 2 in listed order.
 */
namespace Settings
{
  public enum Resolution
  {
    HD,
    FullHD,
    TwoK
  }
}
