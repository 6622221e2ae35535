/*
 * Attack behaviour for the first hero avatar. It stamps each attack entity it creates with the
 * crystal-sword flag from node custom data and with the nearest FirstHeroAvatar found by
 * GetComponentInParent.
 */
using System.Collections.Generic;
using CodeBase.View.Components.BossStuff;
using Gameplay.BehaviourModules.Common;
using Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    public class FirstHeroAvatarAttackBehaviour : AttackBehaviour, INodeCustomDataReceiver
    {
        private bool _isCrystalSwordAttack;

        protected override AttackEntity SetupAttackEntity()
        {
            AttackEntity attackEntity = base.SetupAttackEntity();
            attackEntity.isCrystalSwordAttack = _isCrystalSwordAttack;
            attackEntity.ReplaceAvatar(GetComponentInParent<FirstHeroAvatar>());
            return attackEntity;
        }

        public void SetNodeCustomData(List<NodeCustomData> customData)
        {
            // The parse matches FirstHeroAvatar.SetNodeCustomData, so the avatar and its attack
            // entity agree on whether this is a sword attack.
            _isCrystalSwordAttack = customData?.Exists(x => x is FirstHeroAttackCustomData custom && custom.IsCrystalSwordAttack) ?? false;
        }
    }
}
