/*
 * Runs one hanging slot. Spawn raises the container to local height DistanceDown and parents a
 * HangedObject under Point. Animate then activates the object and bounce-tweens the container down
 * by DistanceDown over TimeUp. When the chained object is destroyed, the container height resets,
 * and IsSpawned counts Point's children so that a spawner picks only empty hooks.
 */
using Assets.CodeBase.Infrastructure;
using UnityEngine;

namespace Gameplay.Bosses.Challenge.PaperDragon.Behaviours
{
    public class ChainedHook : MonoBehaviour
    {
        public Transform Container;

        public Transform Point;

        public bool Left;

        public float TimeUp = 1f;
        public float DistanceDown = 6f;

        public void Awake()
        {
            ResetContainerPosition();
        }

        public HangedObject Spawn(HangedObject prefab)
        {
            ResetContainerPosition();
            return Injected.Instantiate(prefab, Point.transform.position, Quaternion.identity, Point);
        }

        public void Animate(HangedObject hangedObject)
        {
            // Left doubles as the link flag, so only the left object of a pair draws the rope
            // between the two.
            hangedObject.Activate(Left);
            hangedObject.ObjectOnChain.OnDestroyed += ResetContainerPosition;
            LeanTween
                .move(Container.gameObject, Container.position - new Vector3(0, DistanceDown, 0), TimeUp)
                .setEase(LeanTweenType.easeOutBounce);
        }

        private void ResetContainerPosition()
        {
            Container.localPosition = new Vector3(0, DistanceDown, 0);
        }

        public bool IsSpawned()
        {
            return Point.transform.childCount > 0;
        }
    }
}
