/*
 * Drives the mill's rain animation and storm ambience from the boss fight. While the Game context
 * flags a Master of the Mill boss, each frame feeds the animator an intensity that grows as the
 * boss's health falls. SetState then switches on the ambient source that matches the rain state
 * reported by hash. Battle end resets the animator, and destruction drops that subscription.
 */
using System;
using EnemyType.Pirate.Behaviours;
using Gameplay.EvaluateSystems;
using UnityEngine;
using View.Abstract;
using Zenject;

namespace CodeBase.Gameplay.Bosses.TheOldMill.Weather
{
    public class WeatherConductor : MonoBehaviour, IAnimationConductor
    {
        public Animator Animator;
        public AudioSource StormQuietAmbient;
        public AudioSource StormMidAmbient;
        public AudioSource StormStrongAmbient;

        private BossHpPercentageEvaluationSystem _bossHpPercentage;
        
        private Assets.CodeBase.View.Controllers.Battle _battle;
        private GameContext _game;

        private readonly int _resetHash = Animator.StringToHash("Reset");
        private readonly int _intensityHash = Animator.StringToHash("Intensity");
        private readonly int _noneStateHash = Animator.StringToHash("Base Layer.NoRain");
        private readonly int _quietStateHash = Animator.StringToHash("Base Layer.Anim_OldMill_RainLight");
        private readonly int _midStateHash = Animator.StringToHash("Base Layer.Anim_OldMill_Rain");
        private readonly int _strongStateHash = Animator.StringToHash("Base Layer.Anim_OldMill_RainStorm");

        [Inject]
        private void Construct(GameContext game, Assets.CodeBase.View.Controllers.Battle battle)
        {
            _game = game;
            _battle = battle;
            // The evaluation system is built here rather than injected, and it is only queried
            // from Update.
            _bossHpPercentage = new BossHpPercentageEvaluationSystem(game);
            _battle.BattleEnded += ResetWeather;
        }

        private void ResetWeather()
        {
            // Fires the Reset trigger and zeroes Intensity, the same parameter that Update writes.
            Animator.SetTrigger(_resetHash);
            Animator.SetFloat(_intensityHash, 0);
        }

        private void Update()
        {
            if (!_game.isMasterOfTheMillBoss)
                return;

            // Intensity is one minus the evaluated boss health, so an evaluation of 0.3 gives 0.7.
            // Outside the fight the last value is left in place.
            Animator.SetFloat(_intensityHash, 1 - _bossHpPercentage.Evaluate());
        }

        private void OnDestroy()
        {
            _battle.BattleEnded -= ResetWeather;
        }

        public void SetState(int currentStateHash)
        {
            // Each recognised rain state first silences all three sources and then enables at most
            // one. The no-rain state and any unknown hash leave all of them off.
            if (currentStateHash == _noneStateHash)
            {
                DisableAllAmbience();
                return;
            }

            if (currentStateHash == _quietStateHash)
            {
                DisableAllAmbience();
                StormQuietAmbient.enabled = true;
                return;
            }

            if (currentStateHash == _midStateHash)
            {
                DisableAllAmbience();
                StormMidAmbient.enabled = true;
                return;
            }

            if (currentStateHash == _strongStateHash)
            {
                DisableAllAmbience();
                StormStrongAmbient.enabled = true;
                return;
            }

            DisableAllAmbience();
        }

        private void DisableAllAmbience()
        {
            StormQuietAmbient.enabled = false;
            StormMidAmbient.enabled = false;
            StormStrongAmbient.enabled = false;
        }

        public void ReportStateExit(int currentStateHash)
        {
        }
    }
}
