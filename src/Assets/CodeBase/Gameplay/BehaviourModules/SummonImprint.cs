/*
 * Imprint that adds a Summon module to a minion and hands it the monster ids to spawn and the
 * SummonLives mode. The list is passed by reference, so the imprint and the module share the same
 * list object.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using Assets.CodeBase.View.Controllers.Enemies.Imprints;
using Common;
using CodeBase.Gameplay.BehaviourModules.Imprints;
using Gameplay.Combat.Attacks;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.BehaviourModules
{
    public class SummonImprint : SimpleImprint<Summon>
    {
        public List<MonsterTypeId> SummonIds = new List<MonsterTypeId>();
        public SummonLives SummonLives;

        protected override Summon AddBehaviourComponent(MinionController minionController)
        {
            Summon component = base.AddBehaviourComponent(minionController);

            component.SummonIds = SummonIds;
            component.SummonLives = SummonLives;

            return component;
        }
    }
}
