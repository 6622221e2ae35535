/*
 * A monster whose hp drops by exactly 1 per accepted change, whatever its size or sign. Changes
 * with absolute value below 1 are ignored: -37.5 gives -1, 0.4 does nothing, and +5 also gives -1.
 */
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.StaticData.EntityIds;
using UnityEngine;

namespace Gameplay.Mechanics.Monsters
{
    public class FixedHitsKillableMonster : Monster
    {
        public FixedHitsKillableMonster(string monsterName, float maxHp) : base(monsterName, maxHp)
        {
        }

        public override void ModifyCurrentHp(float value)
        {
            if (Mathf.Abs(value) < 1)
            {
                return;
            }
            
            base.ModifyCurrentHp(-1);
        }
    }
}
