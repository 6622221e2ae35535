/*
 * Joins two hanging objects by a rope. PairTo must run on both objects before Activate, because
 * the left object (link true) reads its partner's position to build a stretched link sprite
 * between them. When this object's rope monster is killed, it removes its own link and, 0.3
 * seconds later, makes the partner remove its link and destroy its rope object. Destruction of the
 * chained object destroys this whole GameObject.
 */
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Infrastructure;
using Gameplay.Collisions;
using UnityEngine;

namespace Gameplay.Bosses.Challenge.PaperDragon.Behaviours
{
    public class HangedObject : MonoBehaviour
    {
        private const float InitialAngle = 90;
        private const float Height = 0.15f;

        private HangedObject _paired;

        public HittableObject RopeObject;
        private GameObject _ropeLink;
        public ObjectOnChain ObjectOnChain;

        public GameObject linkPrefab;

        public void Activate(bool link)
        {
            if (link)
            {
                AddLink();
            }

            RopeObject.Parent.MonsterKilled += OnRopeDestroyed;
            ObjectOnChain.OnDestroyed += () => { Destroy(gameObject); };
        }

        private void OnRopeDestroyed(MonsterKilledArgs monsterKilledArgs)
        {
            DestroyRopeLink();
            // The 0.3 second delay lets the partner's rope go slightly after this one; _paired
            // must be set or this call has no target.
            global::Common.Delay.For(0.3f, _paired.OnPairedRopeDestroyed);
        }

        private void OnPairedRopeDestroyed()
        {
            DestroyRopeLink();

            if (RopeObject)
            {
                Destroy(RopeObject.gameObject);
            }
        }

        private void DestroyRopeLink()
        {
            if (_ropeLink)
            {
                Destroy(_ropeLink);
            }
        }

        public void PairTo(HangedObject paired)
        {
            _paired = paired;
        }

        private void AddLink()
        {
            // The link sits at the midpoint, and its Y scale is the distance divided by Height.
            // The angle atan2(diff) minus 90 turns the sprite's local up axis onto the difference
            // vector. Example: diff (3, 0) gives length 3, scale Y 20 and angle 0 - 90 = -90
            // degrees.
            Vector3 ropeLinkPosition = Vector3.Lerp(transform.position, _paired.transform.position, 0.5f);
            Vector2 diff = transform.position - _paired.transform.position;
            float diffMagnitude = diff.magnitude;
            Vector3 ropeLinkScale = new Vector3(4f, diffMagnitude / Height, 1f);
            float rotationAngle = Mathf.Rad2Deg * Mathf.Atan2(diff.y, diff.x) - InitialAngle;
            Quaternion ropeLinkRotation = Quaternion.Euler(0f, 0f, rotationAngle);

            // The link is parented to this object, so it is destroyed together with it.
            _ropeLink = Injected.Instantiate(linkPrefab, ropeLinkPosition, ropeLinkRotation, transform);
            _ropeLink.transform.localScale = ropeLinkScale;
        }
    }
}
