/*
 * Plays a random sound each time the Projectile on the same object raises onReachedAction; the
 * subscription is made in Start.
 */
using UnityEngine;
using View.Components.Sounds;

namespace Gameplay.Projectiles
{
  [RequireComponent(typeof(Views.Projectile))]
  public class ProjectileSoundOnReach : MonoBehaviour
  {
    public PlayRandomSound Sound;

    private void Start()
    {
      GetComponent<Views.Projectile>().onReachedAction += OnReach;
    }

    private void OnReach(Vector3 pos, Collider2D collider2D)
    {
      Sound.Play();
    }
  }
}
