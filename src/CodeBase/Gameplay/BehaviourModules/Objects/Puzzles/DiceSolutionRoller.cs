/*
 * Runs a d20 dice puzzle on a damageable enemy. A hit that lands while the dice is idle rolls a
 * value and hides the number. It then spins the dice left or right depending on which side of the
 * hitbox was hit. When the animator reports idle again, the number is shown and OnDiceValueChanged
 * passes it on with an element derived from it. A countdown in Update, or a direct Finish call,
 * starts the disappear animation; entering that state raises Finished and enables SelfDestruct.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Components;
using CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero;
using CodeBase.View.Components.VisualFx;
using Gameplay.Combat.Attacks;
using Mechanics;
using TMPro;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles
{
    public class DiceSolutionRoller : EnemyDependant
    {
        public DiceSolutionAnimator DiceSolutionAnimator;
        public TextMeshPro ValueText;
        public Element[] Elements = new[]
        {
            Element.Blood, Element.Radiance, Element.Fire, Element.Ice, Element.Poison
        };
        /// <summary>
        /// This value is shown at start and given to D20Roller, so the first fair roll differs from
        /// it.
        /// </summary>
        public int InitialDiceValue = 19;
        
        private TransformShaker _transformShaker;
        public Action<int, Element> OnDiceValueChanged;
        public Action Finished;

        private D20Roller _d20Roller;
        private int _currentValue;
        private bool _right;
        private Vector3 _initialPos;
        private bool _isFinishing;
        /// <summary>
        /// Seconds left before the dice finishes by itself. SetTimer overrides it, and Update stops
        /// counting once finishing, so Finish fires once.
        /// </summary>
        private float _timer = 10f;
        private UnfairDiceConfig _unfairConfig;

        private void Start()
        {
            _currentValue = InitialDiceValue;
            _transformShaker = GetComponent<TransformShaker>();
            DiceSolutionAnimator.OnIdleEnter += ShowMainEdgeAndText;
            DiceSolutionAnimator.OnDisappearEnter += FinalizeSolution;

            _d20Roller = new D20Roller(InitialDiceValue);
            ValueText.text = InitialDiceValue.ToString();
            Monster.DamageTaken += OnDamaged;
        }

        public override void Update()
        {
            if (_isFinishing)
                return;
            
            _timer -= Time.deltaTime;
            
            if (_timer <= 0)
                Finish();
        }

        public void SetTimer(float timer)
        {
            _timer = timer;
        }

        public void SetUnfairConfig(UnfairDiceConfig config)
        {
            _unfairConfig = config;
        }

        private void OnDamaged(TakenDamage dmg)
        {
            // Hits during a spin or while finishing are ignored, so each spin shows one value.
            if (IsPlaying() || _isFinishing) 
                return;
            
            // True when the hit lands left of the hitbox centre; it sets the shake direction and
            // selects SpinRight over SpinLeft.
            var isHit = dmg.WorldPos.x < Parent.HitDetector.Hitbox.bounds.center.x;
            int rolledValue = RollDice(dmg.LastSource);
            
            Roll(rolledValue, isHit);
        }

        private int RollDice(LastDamageSource lastDamageSource)
        {
            if (_unfairConfig == null)
            {
                return _d20Roller.Roll();
            }

            // Player damage draws from HeroValues and first-hero-boss damage from FirstHeroValues.
            // Both are clamped to 1–20, so a configured 25 shows as 20.
            if (lastDamageSource.Affectable == Assets.CodeBase.Gameplay.Player.Get)
                return Mathf.Clamp(_unfairConfig.HeroValues.PickRandom(), 1, 20);

            if (lastDamageSource.Affectable == StaticCleaners.GameContext().firstHeroBossEntity?.Affectable)
                return Mathf.Clamp(_unfairConfig.FirstHeroValues.PickRandom(), 1, 20);

            // Any other source rolls fairly. D20Roller only remembers its own rolls, so an unfair
            // result is not excluded from the next fair one.
            return _d20Roller.Roll();
        }

        public void Roll(int value, bool right)
        {
            // The stored value is shown only when the animator re-enters idle and calls
            // ShowMainEdgeAndText.
            _currentValue = value;
            _right = right;
            
            ValueText.DeactivateGameObject();
            _transformShaker.Shake(right);
            PlayRoll(_right);
        }

        public bool IsPlaying() => !DiceSolutionAnimator.IsInIdle();

        public void Finish()
        {
            _isFinishing = true;
            DiceSolutionAnimator.StartDisappear();
        }
        
        private void FinalizeSolution()
        {
            Finished?.Invoke();
            ValueText.DeactivateGameObject();
            GetComponent<SelfDestruct>().enabled = true;
        }

        private void PlayRoll(bool right)
        {
            if (right) 
                DiceSolutionAnimator.SpinRight();
            else 
                DiceSolutionAnimator.SpinLeft();
        }

        private void ShowMainEdgeAndText()
        {
            Debug.Log($"OnRollFxFinished {_currentValue}");
            
            ValueText.ActivateGameObject();
            ValueText.text = _currentValue.ToString();
            
            // Cycles values over Elements. With the five defaults, 1 gives Blood, 19 gives (18 % 5
            // = 3) Ice and 20 gives Poison; an empty Elements array makes the modulo throw.
            int index = (_currentValue - 1) % Elements.Length;
            OnDiceValueChanged?.Invoke(_currentValue, Elements[index]);
        }

        public override void CleanUp()
        {
            base.CleanUp();

            if (Monster != null)
            {
                Monster.DamageTaken -= OnDamaged;
            }
            
            OnDiceValueChanged = null;
            Finished = null;
        }
    }
}
