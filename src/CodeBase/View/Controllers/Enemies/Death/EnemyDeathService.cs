/*
 * Chooses and plays the death visual for a dying minion. PlayDeath first handles suppressed or
 * no-fx deaths with at most a sound. Otherwise it picks, in order, a fire blow-up for explosive
 * non-boss monsters, a regular blow-up when asked for and allowed by the type, the monster's
 * custom death effect, or the pack's default death effect. Blow-up effects come from pools keyed
 * by BlowUpType that are built in Initialize, which must run before any death is played. Pooled
 * effects are returned after a delay, and a set records which ones came from the fire pools.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData;
using EntityIds = Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using CodeBase.View.Components.VisualFx;
using Common;
using Gameplay.EffectProcessing.Common;
using UnityEngine;
using Zenject;

namespace CodeBase.View.Controllers.Enemies.Death
{
    public class EnemyDeathService : IEnemyDeathService, IInitializable, IDisposable
    {
        private readonly ISoundService _soundService;
        private readonly EnemyPackController _enemyPack;

        private BlowUpConfig _blowUpConfig;
        private GabbyDictionary<BlowUpType, ObjectPool<BlowUpDeath>> _blowUpPools;
        private GabbyDictionary<BlowUpType, ObjectPool<BlowUpDeath>> _blowUpFirePools;
        /// <summary>
        /// Holds the fire blow-ups that are currently out of their pools, so PutInPoolByType
        /// returns them to the fire pools instead of the regular ones.
        /// </summary>
        private readonly HashSet<BlowUpDeath> _fireBlowUps = new();

        public EnemyDeathService(ISoundService soundService, EnemyPackController enemyPack)
        {
            _soundService = soundService;
            _enemyPack = enemyPack;
        }

        public void PlayDeath(MinionController minion, bool blowUp)
        {
            if (ProcessedWithoutAnimation(minion))
            {
                return;
            }

            // The explosion status wins over the blowUp flag. Bosses never blow up and fall
            // through to the custom or default effect.
            if (minion.Monster.HasStatusOfKind(EntityIds.EffectKind.OnDeathExplosion) && !minion.Monster.IsBoss)
            {
                PlayFireBlowUp(minion);
            }
            else if (blowUp && !minion.Monster.IsBoss && minion.Monster.BlowUpType != BlowUpType.NoBlowUp)
            {
                PlayBlowUp(minion);
            }
            else if (minion.Monster.CustomDeathFx != null)
            {
                PlayCustomDeath(minion);
            }
            else
            {
                // The default effect is instantiated fresh each time, not taken from a pool.
                PlayDeath(Injected.Instantiate(_enemyPack.DeathFx, minion.transform.position, Quaternion.identity), minion);
            }
        }

        public void PlayBlowUp(MinionController minion) =>
            ProcessBlowUpDeath(minion, PickBlowUpDeath(minion));

        public void PlayFireBlowUp(MinionController minion) =>
            ProcessBlowUpDeath(minion, PickFireBlowUpDeath(minion));

        private void ProcessBlowUpDeath(MinionController minion, BlowUpDeath blowUpDeath)
        {
            // Places the effect at the minion and copies the scale of the enemy sprite's
            // transform; InitCustomDeath then sets the sign of x from the facing.
            blowUpDeath
                .With(x => x.transform.position = minion.transform.position)
                .With(x => x.transform.localScale = minion.Graphics.SrEnemy.transform.localScale);

            // Custom blow-ups are instantiated for each death and are not returned to a pool.
            if (minion.Monster.BlowUpType != BlowUpType.Custom)
            {
                // Returns to the pools the effect was taken from, by the effect's own Type.
                Delay.WithCoroutineFor(6, () => PutInPoolByType(blowUpDeath));
            }
            
            InitCustomDeath(minion, blowUpDeath.gameObject);
        }

        private bool ProcessedWithoutAnimation(MinionController minion)
        {
            // A suppressed death shows nothing and plays no sound.
            if (minion.SuppressDeathFx)
            {
                return true;
            }

            // Returning true tells PlayDeath that the death is fully handled.
            if (minion.Monster.NoDeathFx)
            {
                if (!minion.Monster.NoDeathSound)
                {
                    _soundService.PlayDeath();
                }

                return true;
            }

            return false;
        }

        private void PlayCustomDeath(MinionController minion)
        {
            var customDeath = Injected.Instantiate(minion.Monster.CustomDeathFx, minion.transform.position, Quaternion.identity);
            InitCustomDeath(minion, customDeath.gameObject);
            PlayDeath(customDeath, minion);
        }

        private static void InitCustomDeath(MinionController minion, GameObject customDeathFx)
        {
            // Keeps the size of the x scale and sets its sign from the facing: with x = 1.5 and
            // TurnDirection −1 the result is −1.5.
            customDeathFx.transform.ScaleX(minion.Graphics.TurnDirection * Mathf.Abs(customDeathFx.transform.localScale.x));
            // Passes the minion to an IDeathLogic on the effect, when one exists.
            customDeathFx.GetComponent<IDeathLogic>()?.Initialize(minion);
        }

        private void PlayDeath(GameObject deathFx, IGameMonster minion)
        {
            if (!minion.Monster.NoDeathSound)
            {
                _soundService.PlayDeath();
            }

            Renderer[] renderers =
                deathFx.GetComponentsInChildren<Renderer>();

            if (renderers.IsNullOrEmpty())
            {
                return;
            }

            foreach (Renderer deathFxRenderer in renderers)
            {
                // Renderers marked with LeaveRendererLayer keep their own sorting layer; all
                // others move to the enemy sprite's layer, so the effect sorts with the enemy.
                if (!deathFxRenderer.GetComponent<LeaveRendererLayer>())
                {
                    deathFxRenderer.sortingLayerID =
                        minion.Graphics.SrEnemy.sortingLayerID;
                }
            }
        }

        private BlowUpDeath PickBlowUpDeath(MinionController minion)
        {
            if (minion.Monster.BlowUpType == BlowUpType.Custom)
            {
                return Injected.Instantiate(minion.Monster.BlowUp);
            }
            else
            {
                // A BlowUpType that has no pool falls back to the Default pool.
                return _blowUpPools.TryGetValue(minion.Monster.BlowUpType, out var blowUpDeaths)
                    ? blowUpDeaths.Get() : _blowUpPools[BlowUpType.Default].Get();
            }
        }

        private BlowUpDeath PickFireBlowUpDeath(MinionController minion)
        {
            var blowUpDeath = _blowUpFirePools.TryGetValue(minion.Monster.BlowUpType, out var blowUpDeaths)
                ? blowUpDeaths.Get() : _blowUpFirePools[BlowUpType.Default].Get();
            // Recorded before it is returned, so that the later return goes to the fire pools.
            _fireBlowUps.Add(blowUpDeath);
            return blowUpDeath;
        }

        private void PutInPoolByType(BlowUpDeath blowUpDeath)
        {
            // Throws if Type has no entry in the pools the effect was taken from.
            (_fireBlowUps.Remove(blowUpDeath) ? _blowUpFirePools : _blowUpPools)[blowUpDeath.Type].Put(blowUpDeath);
        }

        public void Initialize()
        {
            // Loads the config from a Resources path; the pools below take their prefabs from it.
            _blowUpConfig = Resources.Load<BlowUpConfig>("Visuals/Fx/CharacterBlow/blowUpConfig");
            // Regular pools exist for Default, Green and Brown; any other type uses Default.
            _blowUpPools = new()
            {
                {
                    BlowUpType.Default,
                    PoolFactory.Create<BlowUpDeath>(
                        "blowUpPool",
                        _blowUpConfig.DefaultBlowUp,
                        3
                    )
                },
                {
                    BlowUpType.Green,
                    PoolFactory.Create<BlowUpDeath>(
                        "blowUpGreenPool",
                        _blowUpConfig.GreenBlowUp,
                        3
                    )
                },
                {
                    BlowUpType.Brown,
                    PoolFactory.Create<BlowUpDeath>(
                        "blowUpBrownPool",
                        _blowUpConfig.BrownBlowUp,
                        3
                    )
                }
            };
            
            // The fire pools match the regular ones but use the fire prefabs.
            _blowUpFirePools = new()
            {
                {
                    BlowUpType.Default,
                    PoolFactory.Create<BlowUpDeath>(
                        "blowUpFirePool",
                        _blowUpConfig.DefaultBlowUpFire,
                        4
                    )
                },
                {
                    BlowUpType.Green,
                    PoolFactory.Create<BlowUpDeath>(
                        "blowUpGreenFirePool",
                        _blowUpConfig.GreenBlowUpFire,
                        4
                    )
                },
                {
                    BlowUpType.Brown,
                    PoolFactory.Create<BlowUpDeath>(
                        "blowUpBrownFirePool",
                        _blowUpConfig.BrownBlowUpFire,
                        4
                    )
                }
            };
        }

        public void Dispose()
        {
            // Cleans up each regular pool, then clears the dictionary.
            foreach (ObjectPool<BlowUpDeath> blowUpDeaths in _blowUpPools.Values)
            {
                blowUpDeaths.Cleanup();
            }

            _blowUpPools.Clear();
        }
    }
}
