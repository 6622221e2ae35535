/*
 * Places a throwing monster at a random offset from its spawn point when it starts; the Params
 * class copies configured offset values onto a behaviour instance.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Gameplay.BehaviourModules;
using Gameplay.BehaviourModules.Bomber;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.BehaviourModules.Dungeons.Midgets
{
    public class HiddenThrower : BehaviourModule
    {
        public Vector3 Offset = new Vector3(7, 1.6f, 0);
        public float OffsetRandomMax = 0.5f;
        public float OffsetRandomMin;

        protected override void OnStart()
        {
            base.OnStart();

            // X is shifted by a value between Offset.x and Offset.x + 0.5, and Y by one between
            // Offset.y + OffsetRandomMin and Offset.y + OffsetRandomMax; with the defaults that is
            // 7 to 7.5 and 1.6 to 2.1.
            transform.AddWorldX(InstantRandom.Range(Offset.x, Offset.x + 0.5f))
                .AddWorldY(InstantRandom.Range(Offset.y + OffsetRandomMin, Offset.y + OffsetRandomMax));
        }

        public class Params : BehaviorParams<HiddenThrower>
        {
            public Vector3 Offset;
            public float OffsetRandomMin;
            public float OffsetRandomMax;

            public override void Apply(HiddenThrower behaviour)
            {
                behaviour.Offset = Offset;
                behaviour.OffsetRandomMin = OffsetRandomMin;
                behaviour.OffsetRandomMax = OffsetRandomMax;
            }
        }
    }
}
