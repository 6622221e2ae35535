/*
 * Each frame, places this object at the injected hero's world position plus Offset in x and y,
 * keeping its own z.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.Common.Behaviours
{
    public class TrackHero : ControllerBase
    {
        public Vector3 Offset;
        private View.Controllers.Hero.HeroController _hero;

        /// <summary>
        /// Filled in by Zenject injection. Update reads _hero without a check, so injection must
        /// happen before the first frame.
        /// </summary>
        [Inject]
        private void Construct(View.Controllers.Hero.HeroController hero) =>
            _hero = hero;

        public override void Update()
        {
            base.Update();
            transform.SetWorldXYPreserveZ(_hero.WorldPosition + Offset);
        }
    }
}
