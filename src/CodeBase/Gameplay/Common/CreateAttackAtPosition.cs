/*
 * Creates a one-off physical player attack at PositionMarker with the configured damage and origin
 * when CreateDamage is called. The attack is flagged as strong only when the origin is
 * StrongStrike.
 */
using Gameplay.Combat.Attacks;
using JetBrains.Annotations;
using Mechanics;
using UnityEngine;
using Assets.CodeBase.Common.Extensions;

namespace CodeBase.Gameplay.Common
{
    public class CreateAttackAtPosition : MonoBehaviour
    {
        public Transform PositionMarker;
        public float Damage = 1;
        public DamageOrigin Origin = DamageOrigin.StrongStrike;

        [UsedImplicitly]
        public void CreateDamage()
        {
            // The entity is built and left in the context, and nothing is returned or kept here.
            AttackEntityExtensions.WithNewId(CreateAttackEntity.Empty())
                .AddProducer(Assets.CodeBase.Gameplay.Player.Get)
                .AddWorldPosition(PositionMarker.position)
                .AddDamage(Damage)
                .AddElement(Element.Physical)
                .AddOrigin(Origin)
                .With(x => x.isSimpleAttack = true)
                .With(x => x.isStrongAttack = Origin == DamageOrigin.StrongStrike)
                .With(x => x.isPlayerAttack = true);
        }
    }
}
