/*
 * Raises a shield around a monster after it takes enough fast or strong strikes in quick
 * succession. DamageTaken counts the qualifying hits, and Update forgets the count after a second
 * without a new one. Once the threshold is met and the cooldown is up while the conductor is idle,
 * RaiseBlock spawns the shield and marks the monster invulnerable, effect-immune, attack-blocked
 * and silenced. RemoveBlock clears those flags and destroys the shield; it runs when the shield is
 * killed or, if a duration is set, when the timer ends.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Infrastructure;
using Common;
using Gameplay.Combat.Attacks;
using Mechanics;
using UniRx;
using UniRx.Triggers;
using View.Fx;
using View.GameplayObjects.Mono;
using Object = UnityEngine.Object;
using TimeSpan = System.TimeSpan;

namespace Assets.CodeBase.Gameplay.BehaviourModules
{
    public class ReactiveBlock : BehaviourModule
    {
        public int HitTakenToActivate;
        /// <summary>
        /// Null means no timer, so the block lasts until the shield is killed.
        /// </summary>
        public float? BlockStaysForSeconds;
        public HittableObject ShieldPref;
        
        private HittableObject _shield;
        private int _currentHitTaken;
        private float _lastHitTaken;

     
        protected override void OnStart()
        {
            base.OnStart();

            Parent.Monster.DamageTaken += DamageTaken;
            // Replaces any prefab assigned from the imprint with one loaded from resources.
            ShieldPref = ResourceManager.Get<HittableObject>("Gameplay/Enemies/Midgets/hairymidget_eyepatch/midgetShield");
            ResetCooldown();
        }

        private bool IsBlockReady()
        {
            return _currentHitTaken >= HitTakenToActivate && CooldownIsUp();
        }

        public override void Update()
        {
            base.Update();

            // While the shield stands, the cooldown keeps restarting, so it only counts down once
            // the shield is gone. Under Unity's equality a destroyed shield compares equal to
            // null, which ends this.
            if (_shield != null)
            {
                RewindupCooldown();
            }

            // Each hit must land within one second of the last counted hit, or the count restarts.
            // With a threshold of 3, hits at 0.0, 0.8 and 1.5 raise the block, but a 1.2-second
            // gap resets the count.
            bool shouldClear = Assets.CodeBase.Common.Game.Time.Current - _lastHitTaken > 1f;

            if (shouldClear)
            {
                _currentHitTaken = 0;
            }
        }

        private void DamageTaken(TakenDamage args)
        {
            if (_shield != null)
                return;
            
            // Only fast or strong strikes count, and none are counted while the cooldown runs.
            if (args.Origin.IsFastOrStrongStrike() && CooldownIsUp())
            {
                _currentHitTaken += 1;
                _lastHitTaken = Assets.CodeBase.Common.Game.Time.Current;
            }

            // Checked on every damage event, counted or not, and only from the Idle state. With
            // HitTakenToActivate 0, any damage raises the block once the cooldown is up.
            if (IsBlockReady() && Conductor.IsInState(EnemyState.Idle))
            {
                RaiseBlock();
            }
        }

        private void RaiseBlock()
        {
            RewindupCooldown();
            
            // The shield is its own hittable object, parented to the monster. Its monster is made
            // Tough and drawn on the actor fx layer derived from the monster's sorting layer.
            _shield = Injected.Instantiate(ShieldPref, Parent.transform);
            _shield.transform.position = Parent.WorldPosition;
            _shield.Parent.Monster.Toughness = Toughness.Tough;
            _shield.Parent.Graphics.SortingLayer = FxLayers.FxLayer(Graphics.SortingLayer, "Actor Fx");
            
            // Each flag added here is removed again in RemoveBlock.
            Monster.State.AddInvulnerable();
            Monster.State.AddEffectImmune();
            Monster.State.AddAttackBlocked();
            Monster.State.AddSilenced();
            
            // Cancels the monster's current action; RemoveBlock later calls ResetInterrupt on the
            // conductor.
            Monster.Interrupt();
            
            // Breaking the shield ends the block and starts a full cooldown.
            _shield.Parent.MonsterKilled += e =>
            {
                Monster.Interrupt();
                RemoveBlock();
                RewindupCooldown();
            };
            
            if (BlockStaysForSeconds != null)
            {
                // The first update, delayed by BlockStaysForSeconds, ends the block. AddTo ties
                // the subscription to the shield, so it is disposed along with it.
                _shield.UpdateAsObservable()
                       .Delay(TimeSpan.FromSeconds(BlockStaysForSeconds.Value))
                       .Subscribe(_ =>
                        {
                            RemoveBlock();
                        })
                       .AddTo(_shield);
            }

            _currentHitTaken = 0;
        }

        private void RemoveBlock()
        {
            Monster.State.RemoveInvulnerable();
            Monster.State.RemoveEffectImmune();
            Monster.State.RemoveAttackBlocked();
            Monster.State.RemoveSilenced();
            
            Parent.Conductor.ResetInterrupt();
            
            if (_shield != null)
            {
                Object.Destroy(_shield.gameObject);
            }
        }
    }
}
