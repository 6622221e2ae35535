/*
 * Avatar spawned for a first hero attack. It colours its weapon sprites and sets its attack's
 * effects from the active dice element. For a crystal sword attack it instead applies a max-HP
 * reduction scaled by the sword artifact's rolled value. SetNodeCustomData sets the crystal-sword
 * flag, and OnStart reads it, so the result depends on that call happening before Start. The
 * avatar destroys itself after fuse time 10.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Components;
using CodeBase.Gameplay.BehaviourModules.Common;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.StaticData.EntityIds;
using Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using Gameplay.EffectProcessing;
using UnityEngine;
using Mechanics;
using Common.Extensions;
using CodeBase.Gameplay.BehaviourModules;
using Zenject;
using Gameplay.Bosses.PlaceOfOrigin;
using CodeBase.View.Components.BossStuff;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    public class FirstHeroAvatar : EnemyDependant, INodeCustomDataReceiver
    {
        private DiceProvider _diceProvider;

        public GameObject WeaponParent;
        public GameObject WeaponParent2;
        public CustomAttacks Attacks;

        /// <summary>
        /// Amount set as the Value of the elemental amplify effect.
        /// </summary>
        private const float DotValue = 3;

        public Material FireMat;
        public Material IceMat;
        public Material PoisonMat;
        public Material RadianceMat;
        public Material BloodMat;
        public Material DefaultMat;
        /// <summary>
        /// Both renderers are cached in OnAwake from the first SpriteRenderer among the weapon
        /// parents' children. They stay null when a weapon parent is unset.
        /// </summary>
        private SpriteRenderer _weaponRenderer1;
        private SpriteRenderer _weaponRenderer2;

        private bool _isCrystalSwordAttack;
        private ArtifactService _artifactService;

        [Inject]
        void Construct(DiceProvider diceProvider, ArtifactService artifactService)
        {
            _artifactService = artifactService;
            _diceProvider = diceProvider;
        }

        protected override void OnAwake()
        {
            base.OnAwake();

            if (WeaponParent)
                _weaponRenderer1 = WeaponParent.GetComponentInChildren<SpriteRenderer>();

            if (WeaponParent2)
                _weaponRenderer2 = WeaponParent2.GetComponentInChildren<SpriteRenderer>();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Material and effects are set once, at start, from the same flag and dice element.
            SetWeaponMaterial(_weaponRenderer1);
            SetWeaponMaterial(_weaponRenderer2);

            SetAttackEffectsIfNeeded();

            gameObject
                .AddComponent<SelfDestruct>()
                .With(x => x.SetFuseTime(10));
        }

        public void SetNodeCustomData(List<NodeCustomData> customData)
        {
            // True only when a FirstHeroAttackCustomData with the flag set is present. A null list
            // gives false.
            _isCrystalSwordAttack = customData?.Exists(x => x is FirstHeroAttackCustomData custom && custom.IsCrystalSwordAttack) ?? false;
        }

        public void HideWeapons()
        {
            if (_weaponRenderer1)
                _weaponRenderer1.enabled = false;

            if (_weaponRenderer2)
                _weaponRenderer2.enabled = false;
        }

        private void SetAttackEffectsIfNeeded()
        {
            if (Attacks)
            {
                // The attack's producer becomes the boss entity's Affectable and Ripostable. Both
                // arguments are null when no first hero boss entity exists.
                Attacks.AttackBehaviour.OverrideProducer(FirstHeroEntity()?.Affectable,
                    FirstHeroEntity()?.Ripostable);
                // Can assign null when the active element has no amplify effect.
                Attacks.AttackSettings.Effects = EffectsByActiveDiceElement();
            }
        }

        private static GameEntity FirstHeroEntity()
        {
            // Reads the first hero boss entity from the game context.
            return StaticCleaners.GameContext().firstHeroBossEntity;
        }

        private List<EffectDescription> EffectsByActiveDiceElement()
        {
            // A crystal sword attack ignores the dice element entirely.
            if (_isCrystalSwordAttack)
            {
                return CrystalSwordEffects();
            }

            // Only Blood, Radiance, Fire, Ice and Poison map to an amplify effect. Any other
            // element leaves this null.
            EffectDescription damageModifier = null;
            switch (_diceProvider.ActiveDiceElement)
            {
                case Element.Blood:
                    damageModifier =
                        EffectDescription.FromId(EffectTypeId.BleedAmplify);
                    break;
                case Element.Radiance:
                    damageModifier =
                        EffectDescription.FromId(EffectTypeId.RadianceAmplify);
                    break;
                case Element.Fire:
                    damageModifier =
                        EffectDescription.FromId(EffectTypeId.BurnAmplify);
                    break;
                case Element.Ice:
                    damageModifier =
                        EffectDescription.FromId(EffectTypeId.FrostAmplify);
                    break;
                case Element.Poison:
                    damageModifier =
                        EffectDescription.FromId(EffectTypeId.PoisonAmplify);
                    break;
                case Element.Unknown:
                default:
                    break;
            }

            if (damageModifier == null)
            {
                return null;
            }

            // The chosen effect gets Value DotValue (3) and ValueAmplification 3.
            return new List<EffectDescription> {
                damageModifier
                    .With(x => x.Effect.Value = DotValue)
                    .With(x => x.Effect.ValueAmplification = 3)
            };
        }

        private List<EffectDescription> CrystalSwordEffects()
        {
            // The value 10 is used when no active sword artifact is found, for example after
            // Destroy removed it.
            var currentRolledValue = 10;
            var artifact = _artifactService.GetArtifact(FirstHeroArtifactId.CrystalSword);
            if (artifact)
            {
                currentRolledValue = artifact.RolledValue;
            }

            return new List<EffectDescription>
            {
                EffectDescription
                    .FromId(EffectTypeId.StackableDecreaseMaxHp)
                    .With(x => x.Effect.Value = HpDecreaseByRolledValue(currentRolledValue))
            };
        }

        private float HpDecreaseByRolledValue(float rolledValue)
        {
            var config = _artifactService.ConfigFor(FirstHeroArtifactId.CrystalSword);
            // With the config defaults EffectValueChange 0.05 and EffectValueMax 1, a rolled value
            // of 19 gives 19 × -1 × 0.05 = -0.95. The Abs keeps the result at zero or below for
            // non-negative rolled values.
            return rolledValue * -1 * Mathf.Abs(config.EffectValueChange * config.EffectValueMax);
        }

        private void SetWeaponMaterial(SpriteRenderer weaponRenderer)
        {
            if (!weaponRenderer)
                return;

            // A crystal sword attack keeps the prefab's own material.
            if (_isCrystalSwordAttack)
                return;

            switch (_diceProvider.ActiveDiceElement)
            {
                // Unknown gets DefaultMat, while Physical, Meta, Cosmos and unlisted elements
                // leave the material unchanged.
                case Element.Unknown:
                    weaponRenderer.material = DefaultMat;
                    break;
                case Element.Blood:
                    weaponRenderer.material = BloodMat;
                    break;
                case Element.Radiance:
                    weaponRenderer.material = RadianceMat;
                    break;
                case Element.Fire:
                    weaponRenderer.material = FireMat;
                    break;
                case Element.Ice:
                    weaponRenderer.material = IceMat;

                    break;
                case Element.Poison:
                    weaponRenderer.material = PoisonMat;
                    break;
                case Element.Physical:
                case Element.Meta:
                case Element.Cosmos:
                default:
                    break;
            }
        }
    }
}
