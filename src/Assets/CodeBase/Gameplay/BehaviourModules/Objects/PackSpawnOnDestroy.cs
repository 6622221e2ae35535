/*
 * When the linked destructable object's monster dies, builds an enemy pack from the listed monster
 * type ids, places it 0.7 below this object and faces it by the sign of the x scale. It then
 * enters battle under this object's UniqueId.
 */
using System.Collections.Generic;
using System.Linq;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers;
using Infrastructure.Identifiers;

namespace Assets.CodeBase.Gameplay.BehaviourModules.Objects
{
    public class PackSpawnOnDestroy : ControllerBase
    {
        public DestructableObject DestructableObject;
        public MonsterTypeId[] Monsters;
        public string Id { get; set; }

        protected override void OnAwake()
        {
            base.OnAwake();

            if(DestructableObject == null)
                DestructableObject = GetComponent<DestructableObject>();

            // Requires a UniqueId component on the same object; its Id keys the battle that
            // EnterBattle starts.
            Id = GetComponent<UniqueId>().Id;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Subscribes in Start because the destructable's Parent is only set up during its
            // Awake.
            DestructableObject.Parent.MonsterKilled += OnSubDestroyed;
        }

        private void OnSubDestroyed(MonsterKilledArgs e)
        {
            EnemyPack.SetUpPack(
                MonstersFromRepo().ToList(),
                transform.position.AddY(-0.7f),
                transform.localScale.x < 0);
            
            EnemyPack.EnterBattle(Id);
        }

        /// <summary>
        /// Evaluated lazily; each id is cast to int to look up the enemy repository.
        /// </summary>
        private IEnumerable<Monster> MonstersFromRepo() => 
            Monsters.Select(id => Repo.Enemies.Get((int) id));

        public override void CleanUp()
        {
            DestructableObject.Parent.MonsterKilled -= OnSubDestroyed;
            base.CleanUp();
        }
    }
}
