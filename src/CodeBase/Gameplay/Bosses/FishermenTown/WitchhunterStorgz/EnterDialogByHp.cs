/*
 * Ends the witchhunter's first fight partway through. Once the monster's hit-point share drops to
 * HPPercentageThreshold, it stops the fight, keeps the parent through battle cleanup and plays the
 * outro dialog found by tag. It fires only once.
 */
using Assets.CodeBase.View.Controllers.StageDialogs;
using CodeBase.Gameplay.BehaviourModules;
using Gameplay.Bosses.FishermenTown.WitchhunterStorgz;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.FishermenTown.WitchhunterStorgz
{
    public class EnterDialogByHp : EnemyDependant
    {
        public float HPPercentageThreshold = .5f;
        public DialogActorController Actor;

        public WitchhunterBehaviour WitchhunterBehaviour;

        private StageDialogController _dialog;
        private bool _triggered;

        protected override void OnStart()
        {
            base.OnStart();
            
            Parent.OnEnteredBattle += EnterBattleAsBoss;
            _dialog = GameObject.FindWithTag("WitchhunterFirstAppearanceOutro").GetComponent<StageDialogController>();
        }

        public override void Update()
        {
            base.Update();
            
            if (_triggered)
                return;
            
            // The value is compared directly with the threshold, so both must use the same scale.
            // The <= comparison means landing exactly on the threshold also triggers.
            if (Monster.CurrentHpPercentage <= HPPercentageThreshold)
            {
                WitchhunterBehaviour.StopFighting();
                
                Parent.DontDestroyOnBattleCleanup = true;
                _dialog.Play();
                _triggered = true;
            }
        }

        /// <summary>
        /// Registers Actor with the outro dialog when the boss enters battle.
        /// </summary>
        private void EnterBattleAsBoss() =>
            _dialog.RegisterActor(Actor);
    }
}
