/*
 * An aim point for an ActiveSpell: a world position and area radius. The constructor leaves Id at
 * its default of zero.
 */
using UnityEngine;

namespace Assets.CodeBase.Gameplay.Mechanics.Skills
{
  public class Target
  {
    public int Id;
    public Vector2 WorldPos;
    public float AOE;
    public ActiveSpell Parent;

    public Target(Vector2 worldPos, float aoe, ActiveSpell parent)
    {
      WorldPos = worldPos;
      AOE = aoe;
      Parent = parent;
    }
  }
}
