/*
 * Drives one killable eye on the dragon. On start it names the monster after its parent object,
 * sets absorption and cosmos resistance, flags its entity as an eye and opens it. Open and Close
 * switch the invulnerability modifier and the animator's IsOpen flag. Each frame, the
 * vulnerability overlay's shader intensity follows how far absorption has dropped. Killing the eye
 * deals DragonDamageOnKill as blood damage from the killer to MainMonster. It also spawns a kill
 * effect and a camera shake, and leaves a non-mortal wound in the eye's place.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.Entitas;
using CodeBase.Gameplay.BehaviourModules;
using Data.Stats;
using Gameplay.BehaviourModules.Common;
using Mechanics;
using ModestTree;
using UnityEngine;

namespace Gameplay.Bosses.Challenge.PaperDragon.Behaviours
{
    public class PaperDragonEye : EnemyDependant
    {
        private static readonly int IntensityHash = Shader.PropertyToID("_Intetsity");
        private static readonly int IsOpenHash = Animator.StringToHash("IsOpen");

        public float StartAbsorption = 1f;
        public Animator Animator;
        public Renderer VulnerabilityRenderer;

        public float DragonDamageOnKill = 300;
        public GameObject KillFxPrefab;
        public MonsterPart WoundPrefab;

        public MinionController MainMonster;

        public System.Action<PaperDragonEye> WasHitByMelee;

        public bool IsOpen => _isOpen;

        bool _isOpen = true;
        private SpriteRenderer _spriteRenderer;

        protected override void OnStart()
        {
            base.OnStart();

            // MainMonster must be assigned in the inspector, because the kill damage and the wound
            // both target it.
            Assert.IsNotNull(MainMonster, "Need to set MainMonster");

            Parent.Monster.Name = "DragonEye_" + transform.parent.name;
            // A new StatValue holding StartAbsorption replaces the stored absorb stat, while only
            // the base of cosmos resistance changes.
            Parent.Monster.MainStats[StatsMain.Absorb] = new StatValue(StartAbsorption);
            Parent.Monster.MainStats[StatsMain.ResistCosmos].Base = 0.8f;

            Parent.MinionEntity.isPaperDragonEye = true;
            Parent.MonsterKilled += EyeKilled;

            Open();

            _spriteRenderer = GetComponent<SpriteRenderer>();
            // The overlay takes the eye sprite's sorting layer and draws one order above it, so it
            // renders on top.
            VulnerabilityRenderer.sortingLayerID = _spriteRenderer.sortingLayerID;
            VulnerabilityRenderer.sortingOrder = _spriteRenderer.sortingOrder + 1;

            Parent.HideEffectMessages = true;
        }

        public override void Update()
        {
            // The intensity is pushed every frame, so any change to absorption shows up
            // immediately on the overlay.
            VulnerabilityRenderer.material.SetFloat(IntensityHash, GetIntensityAbsorptionDrop());
        }

        private void EyeKilled(MonsterKilledArgs killedArgs)
        {
            // The last damage source is credited as the attacker, and MainMonster takes the hit,
            // not the eye.
            CreateEntity.AsDamage(DragonDamageOnKill, transform.position,
                Element.Blood, DamageOrigin.Effect,
                killedArgs.LastDamageSource.Affectable, MainMonster.Affectable, isPure: false);

            Injected.Instantiate(KillFxPrefab, transform.position, Quaternion.identity);

            // The wound takes the eye's place, rotation, parent and scale, and it points at the
            // same MainMonster.
            var wound = Injected.Instantiate(WoundPrefab, transform.position, transform.rotation, transform.parent);
            wound.transform.Scale(transform.localScale);
            wound.MainMonster = MainMonster;
            wound.MortalPart = false;
            // The wound's absorb and cosmos resistance bases are set to -1, not to the eye's
            // values.
            wound.Monster.MainStats[StatsMain.Absorb].Base = -1f;
            wound.Monster.MainStats[StatsMain.ResistCosmos].Base = -1f;
            wound.Parent.MinionEntity.isPaperDragonWound = true;
            Renderer newRenderer = wound.GetComponent<SpriteRenderer>();
            // The wound uses the eye's exact sorting layer and order, without the overlay offset.
            newRenderer.sortingLayerID = _spriteRenderer.sortingLayerID;
            newRenderer.sortingOrder = _spriteRenderer.sortingOrder;

            CreateEntity.AsCameraShake();
        }

        private float GetIntensityAbsorptionDrop()
        {
            // Intensity is 1 minus the effective absorption after ZeroIfNegative. Example: absorb
            // 1 gives 0, and absorb 0.25 gives 0.75.
            return 1 - Parent.Monster.MainStats[StatsMain.Absorb].Effective
                .ZeroIfNegative();
        }

        public void Open()
        {
            _isOpen = true;
            // Modifier 0 while open and 1 while closed, so only open eyes are meant to be hit.
            Monster.State.SetInvulnerableModifier(0);
            SetParameterToAnimator(_isOpen);
        }

        public void Close()
        {
            _isOpen = false;
            Monster.State.SetInvulnerableModifier(1);
            SetParameterToAnimator(_isOpen);
        }

        private void SetParameterToAnimator(bool parameter)
        {
            // The animator call is skipped when the animator is inactive or disabled, but _isOpen
            // is still recorded.
            if (Animator.isActiveAndEnabled)
            {
                Animator.SetBool(IsOpenHash, parameter);
            }
        }

        public override void CleanUp()
        {
            base.CleanUp();

            // Removes the kill handler that OnStart subscribed.
            Parent.MonsterKilled -= EyeKilled;
        }
    }
}
