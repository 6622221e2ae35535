/*
 * Shows the explosion by enabling its object and setting every child except BombFog to the damage
 * flag, so BombFog keeps whatever state it already had.
 */
using UnityEngine;

namespace Gameplay.Bosses.Challenge.PaperDragon.Behaviours
{
    public class SlimeExplosion : MonoBehaviour
    {
        public GameObject BombFog;

        public void Boom(bool damage)
        {
            SetActiveExpect(BombFog, damage);
            gameObject.SetActive(true);
        }

        private void SetActiveExpect(GameObject except, bool active)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                var child = transform.GetChild(i);
                if (child.gameObject != except)
                    child.gameObject.SetActive(active);
            }
        }
    }
}
