/*
 * Drops gold and spawns a splash effect each time the enemy takes physical damage. The amount
 * grows with the damage dealt, and the loot is placed below the hit point.
 */
using Common;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers.Enemies;
using Gameplay.Combat.Attacks;
using Mechanics;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.ElusiveLuck
{
    public class ElusiveLuckDropGold : EnemyDependant
    {
        public GameObject GoldSplashPrefab;
        public FloatValue InitialGold = new (1f);
        public FloatValue MultiplyGold = new FloatValue(0.5f);

        protected override void OnStart()
        {
            base.OnStart();
            Monster.DamageTaken += OnDamageTaken;
        }

        private void OnDamageTaken(TakenDamage dmg)
        {
            if(dmg.Element != Element.Physical)
                return;
            
            // With InitialGold at 1 and MultiplyGold at 0.5, a 7-damage hit gives 1 + 3.5 = 4.5.
            // The int cast then truncates this to 4 gold.
            float goldAmount = InitialGold.Value() + dmg.ActualDamage * MultiplyGold.Value();
            DropGold((int) goldAmount, dmg.WorldPos);
            Injected.Instantiate(GoldSplashPrefab, dmg.WorldPos, Quaternion.identity);
        }

        private void DropGold(int gold, Vector2 origin)
        {
            // The hit's x is kept, but y is moved down to the monster's bottom edge.
            origin.y = Monster.Appearance.Bottom.y;
            Vector3 pos = origin;
            EnemyPackController.GoldLootContainerPool.Get().Drop(pos, gold, true, false);
        }
    }
}
