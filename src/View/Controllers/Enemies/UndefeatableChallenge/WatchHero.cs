/*
 * Each frame, mirrors this object on x so that its scale is negative exactly when the injected
 * hero stands to its right, and positive otherwise.
 */
using Assets.CodeBase.Common.Extensions;
using CodeBase.View.Controllers.Hero;
using UnityEngine;
using Zenject;

namespace View.Controllers.Enemies.UndefeatableChallenge {
    public class WatchHero : MonoBehaviour {
        [Inject] private HeroController _hero;

        public void Update() {
            var flipped = transform.localScale.x < 0;
            var shouldFlip = (transform.position.x - _hero.WorldPosition.x) < 0;
            if (flipped != shouldFlip) this.transform.ScaleX(-transform.localScale.x);
        }
    }
}
