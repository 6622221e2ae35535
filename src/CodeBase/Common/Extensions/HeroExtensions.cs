/*
 * Turns the hero's Conductor forward or back using the sign of its transform's x scale (positive
 * is forward, negative is back) and keeps the materials' flip flag in step.
 */
using Assets.CodeBase.Common.Extensions;
using CodeBase.View.Controllers.Hero;
using UnityEngine;

namespace CodeBase.Common.Extensions
{
    public static class HeroExtensions
    {
        public static void TurnForward(this HeroController hero)
        {
            var trn = hero.Conductor.gameObject.transform;
            // Acts only when facing back: an x scale of -1.2 is passed to ScaleX as 1.2. An x
            // scale of exactly 0 is left alone by both methods.
            if (trn.localScale.x < 0)
            {
                trn.ScaleX(-trn.localScale.x);
                hero.Conductor.SetMaterialsFlip(false);
            }
        }

        public static void TurnBack(this HeroController hero)
        {
            var trn = hero.Conductor.gameObject.transform;
            if (trn.localScale.x > 0)
            {
                trn.ScaleX(-trn.localScale.x);
                hero.Conductor.SetMaterialsFlip(true);
            }
        }
    }
}
