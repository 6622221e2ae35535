/*
 * Boss-context component storing the world position the hero teleports back to.
 */
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress
{
  [Boss]
  public class HeroFightPosition : Entitas.IComponent
  {
    public Vector3 Value;
  }
}
