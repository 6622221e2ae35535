/*
 * Forwards each play call to one VisualFx picked at random from Items, so a single trigger can
 * play a different variant each time. With an empty list, every call returns without playing
 * anything and without calling afterPlayed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Common.Random;

namespace View.Components.VisualFx
{
    public class RandomVisualFx : VisualFx
    {
        public List<VisualFx> Items = new List<VisualFx>();

        public override bool IsPlayedOnAwake => false;

        public override void PlayWithChildren(Action afterPlayed = null)
        {
            if (Items.Count == 0)
                return;

            Items.PickRandom().PlayWithChildren(afterPlayed);
        }

        public override void PlayWithChildren(UnityEngine.Vector2 at, bool isWorldPos, Action afterPlayed = null)
        {
            if (Items.Count == 0)
                return;
            Items.PickRandom().PlayWithChildren(at, isWorldPos, afterPlayed);
        }

        public override void Play(UnityEngine.Vector2 position, bool isWorldPos, Action afterPlayed = null)
        {
            if (Items.Count == 0)
                return;
            Items.PickRandom().Play(position, isWorldPos, afterPlayed);
        }

        public override void Play(Action afterPlayed = null)
        {
            if (Items.Count == 0)
                return;
            Items.PickRandom().Play(afterPlayed);
        }

        public override void StopLoopingWithChildren(Action afterPlayed = null)
        {
            if (Items.Count == 0)
                return;

            // No pick is remembered, so every item is stopped. Only the last item receives
            // afterPlayed, so the callback is passed on at most once.
            for (int i = 0; i < (Items.Count - 1); i++)
            {
                Items[i].StopLoopingWithChildren();
            }

            Items.Last().StopLoopingWithChildren(afterPlayed);
        }
    }
}
