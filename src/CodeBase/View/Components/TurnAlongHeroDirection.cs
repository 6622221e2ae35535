/*
 * Turns this object once, on Awake, to match the hero's facing, or the opposite facing when Invert
 * is set.
 */
using Assets.CodeBase.Common.Extensions;
using CodeBase.View.Controllers.Hero;
using UnityEngine;
using Zenject;

namespace CodeBase.View.Components
{
    public class TurnAlongHeroDirection : MonoBehaviour
    {
        public bool Invert;

        private HeroController _hero;

        /// <summary>
        /// Awake reads _hero, so the hero must be injected before Awake runs.
        /// </summary>
        [Inject]
        void Construct(HeroController hero)
        {
            _hero = hero;
        }
    
        void Awake()
        {
            if (Invert)
            {
                transform.Turn(-1 * _hero.TurnDirection);
            }
            else
            {
                transform.Turn(_hero.TurnDirection);
            }
        }
    }
}
