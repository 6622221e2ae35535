/*
 * Drops a random number of slime bombs onto random child spawn points. Each bomb is parented to
 * its point, mirrored at random and sorted by height. Its renderer starts at the top edge of the
 * camera view and bounces down to the point over FallTime, and the bomb activates when it lands.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using Common;
using Common.Extensions;
using Gameplay.BehaviourModules.Objects.Bombs;
using UnityEngine;

namespace Gameplay.Bosses.Challenge.PaperDragon.Behaviours
{
    public class SlimeBombSpawner : MonoBehaviour
    {
        public FloatValue FallTime = new FloatValue(3f);

        public int MinBombToSpawn = 2;
        public int MaxBombToSpawn = 4;

        public SlimeBomb BombPrefab;

        private Transform[] _points;
        private Camera _mainCamera;

        private void Awake()
        {
            // Only the children present at Awake become spawn points.
            _points = new Transform[transform.childCount];
            for (int i = 0; i < transform.childCount; i++)
            {
                _points[i] = transform.GetChild(i);
            }
        }

        private void Start()
        {
            _mainCamera = Camera.main;
        }

        public void Spawn()
        {
            // The integer upper bound of Random.Range is exclusive, so +1 makes MaxBombToSpawn
            // inclusive: 2..4 yields 2, 3 or 4.
            int amount = Random.Range(MinBombToSpawn, MaxBombToSpawn + 1);
            var points = _points.PickRandoms(amount);
            int delayedIndex = Random.Range(0, amount);

            // One randomly indexed point is spawned first and then removed from the list, so the
            // loop below does not spawn it a second time.
            var delayed = InstantiateBomb(points[delayedIndex]);
            points.RemoveAt(delayedIndex);
            AnimateFalling(delayed);

            foreach (var point in points)
            {
                var bomb = InstantiateBomb(point);
                AnimateFalling(bomb);
            }
        }

        private SlimeBomb InstantiateBomb(Transform parent)
        {
            SlimeBomb bomb = Injected.Instantiate(BombPrefab, parent);
            float xScaleSign = Random.Range(0f, 1f) < 0.5f ? 1 : -1;
            bomb.BombRenderer.ScaleX(xScaleSign * bomb.BombRenderer.transform.localScale.x);
            // Lower points draw in front: y = -2.5 gives order 250, and y = 1 gives -100.
            bomb.BombRenderer.sortingOrder = (int)(-parent.position.y * 100);
            return bomb;
        }

        private void AnimateFalling(SlimeBomb bomb)
        {
            // Viewport (1,1) is the top-right corner, so cameraY is the top edge of the view in
            // world units. The local offset places the renderer there before the tween brings it
            // back to local zero.
            float cameraY = _mainCamera.ViewportToWorldPoint(Vector3.one).y;
            float bombY = bomb.transform.position.y;

            bomb.BombRenderer.transform.localPosition = new Vector3(0, cameraY - bombY, 0);
            LeanTween
                .moveLocal(bomb.BombRenderer.gameObject, Vector3.zero, FallTime.Value())
                .setEase(LeanTweenType.easeOutBounce)
                .setOnComplete(bomb.Activate);
        }
    }
}
