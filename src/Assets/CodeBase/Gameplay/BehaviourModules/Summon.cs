/*
 * Spawns a fixed set of minions once, as soon as the module starts, and ties their lifetime to the
 * chosen SummonLives mode. Act drains the SummonMonsters iterator into _summons. Each summon is
 * set up unregistered, wired to its lifetime rule, activated and registered in the battle, in that
 * order. In UntilBattleEnd mode the module also subscribes to the battle's end and cleans up the
 * summons then. IsReady turns false after the first Act.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using Common;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.BehaviourModules
{
    public class Summon : BehaviourModule
    {
        public List<MonsterTypeId> SummonIds;
        public SummonLives SummonLives;
        
        private EnemyPackController _enemyPack;
        private Battle _battle;
        private List<IGameMonster> _summons;
        private bool _summoned;

        protected override void OnStart()
        {
            base.OnStart();
            _enemyPack = Game.EnemyPack;
            _battle = Game.Battle;
            Priority = ActionPriority.Bold;
            _summons = new List<IGameMonster>();
            // Summons right away on start; from then on IsReady is false.
            Act();
        }

        public override bool IsReady()
        {
            return !_summoned;
        }

        public override void Act()
        {
            // ToList forces the lazy iterator to run to the end. Without it no monster would
            // spawn, and the battle-end subscription after the loop would never be made.
            _summons = SummonMonsters().ToList();
            _summoned = true;
        }

        private IEnumerable<IGameMonster> SummonMonsters()
        {
            foreach (MonsterTypeId typeId in SummonIds)
            {
                // Takes a vacant enemy spot, or a random one when none is free, so summons may
                // share a spot.
                MinionController gameMonster = _enemyPack.SetupUnregistered(Repo.Enemies.Get(typeId), VacantOrRandomSpot(), false, true);
                last(gameMonster);
                gameMonster.Activate();
                gameMonster.RegisterInBattle();
                yield return gameMonster;
            }
            
            // Reached only after every summon has been yielded, which Act ensures by consuming the
            // whole sequence.
            if (SummonLives.Is(SummonLives.UntilBattleEnd))
            {
                _battle.BattleEnded += DisposeOnBattleEnded;
            }

            void last(MinionController gameMonster)
            {
                // UntilMasterLives kills the summon when the parent dies. UntilBattleEnd lets it
                // act after a random delay of 0.04 to 0.1 and relies on the battle-end cleanup.
                // OnItsOwn registers it with the enemy pack.
                switch (SummonLives)
                {
                    case SummonLives.UntilMasterLives:
                        Parent.MonsterKilled += e => gameMonster.KillMonster();
                        break;
                    case SummonLives.UntilBattleEnd:
                        Delay.For(InstantRandom.Range(.04f, .1f), () => gameMonster.Arbiter.ActionsAllowed = true);
                        break;
                    case SummonLives.OnItsOwn:
                        _enemyPack.Register(gameMonster);
                        break;
                }
            }
        }

        private Transform VacantOrRandomSpot()
        {
            return _enemyPack.VacantSpot() ?? _enemyPack.EnemySpots.PickRandom();
        }

        private void DisposeOnBattleEnded()
        {
            // Unsubscribes first, so this handler runs once per subscription.
            _battle.BattleEnded -= DisposeOnBattleEnded;
            
            foreach (IGameMonster gameMonster in _summons)
                gameMonster.CleanUp(true);
            
            _summons.Clear();
        }

        public override void CleanUp()
        {
            base.CleanUp();

            // Empties the list only; the summons themselves are not cleaned up here.
            _summons.Clear();
        }

        /// <summary>
        /// Parameter form of the same settings. Apply shares the SummonIds list by reference rather
        /// than copying it.
        /// </summary>
        public class Params : BehaviorParams<Summon>
        {
            public List<MonsterTypeId> SummonIds = new List<MonsterTypeId>();
            public SummonLives SummonLives;

            public override void Apply(Summon behaviour)
            {
                behaviour.SummonIds = SummonIds;
                behaviour.SummonLives = SummonLives;
            }
        }
    }
}
