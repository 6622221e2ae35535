/*
 * Destroys every object that enters this 2D trigger unless that object is on the layer named
 * Player.
 */
using UnityEngine;

namespace Assets.CodeBase.View.Components
{
    public class DestroyTrigger : MonoBehaviour
    {
        public void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.layer != LayerMask.NameToLayer("Player"))
            {
                Destroy(other.gameObject);
            }
        }
    }
}
