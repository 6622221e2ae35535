/*
 * Three toughness levels with implicit values 0 to 2, Light first.
 */
namespace Mechanics
{
  public enum Toughness
  {
    Light,

    Tough,

    SuperTough
  }
}
