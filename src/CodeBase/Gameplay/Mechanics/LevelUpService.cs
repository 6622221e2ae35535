/*
 * Stages changes to the player's primary stats in a private cache before committing them. Reset
 * copies the player's main stats. UpStat and DownStat then adjust the cached copy, charging or
 * refunding gold through LevelUpPrice in normal mode, or spending and returning points in respec
 * mode. After each step the secondary stats are recomputed and the diff is rebuilt. Apply commits
 * the level, the gold, the stat bases, a recalculation request and a save. EnterRespecMode
 * restarts the cache from the initial stats, and CancelRespec restores the player's level.
 */
using System.Collections.Generic;
using System.Linq;
using CodeBase.Common.Extensions;
using CodeBase.StaticData.Data;
using Data.Services;
using Data.Stats;
using Gameplay.EffectProcessing.Affection;
using Infrastructure.Injection;
using JetBrains.Annotations;
using Mechanics;
using UnityEngine;

namespace CodeBase.Gameplay.Mechanics
{
    [UsedImplicitly]
    public class LevelUpService
    {
        private readonly LazyResolve<Assets.CodeBase.Gameplay.Player> _player;
        private readonly SecondaryStatsCalculator _calculator;
        private readonly PrimaryStatsConfig _config;
        private readonly IProgressService _progress;
        /// <summary>
        /// A working copy of the stats, including the secondary stats the calculator writes into
        /// it.
        /// </summary>
        private readonly Dictionary<StatsMain, StatValue> _cacheStats = new();
        /// <summary>
        /// The base differences between _cacheStats and the source stats; an empty dictionary means
        /// nothing is staged.
        /// </summary>
        private readonly Dictionary<StatsMain, float> _cacheChanges = new();
        private readonly LevelUpPrice _levelUpPrice = new LevelUpPrice();
        private bool _respecMode;
        private int _levelOnRespec;
        private ISaveGameService _saveGameService;

        public LevelUpService(IProgressService progress, LazyResolve<Assets.CodeBase.Gameplay.Player> player,
            PrimaryStatsConfig config, ISaveGameService saveGameService)
        {
            _progress = progress;
            _player = player;
            _config = config;
            _saveGameService = saveGameService;
            _calculator = new SecondaryStatsCalculator(config, progress.Progress.InitialStatsData);
        }

        /// <summary>
        /// Must be called before staging changes; it also zeroes SpentGold. It returns this so
        /// calls can be chained.
        /// </summary>
        public LevelUpService Reset()
        {
            _cacheStats.CopyOf(_player.Value.MainStats);
            _cacheChanges.Clear();
            SpentGold = 0;
            return this;
        }

        public void EnterRespecMode()
        {
            Reset();
            _cacheStats.CopyOf(_progress.Progress.InitialStatsData.Stats);
            _respecMode = true;
            LeftRespecPoints = _progress.Progress.StatsData.LevelPoints;
            // The level must be captured before the next line overwrites it, because CurrentLevel
            // reads the live player level.
            _levelOnRespec = CurrentLevel;
            _player.Value.Stats.Level = _progress.Progress.StatsData.DefaultLevel;
        }

        /// <summary>
        /// The player's main stats were never touched while staging, so Reset gives a clean cache
        /// and only the level needs restoring.
        /// </summary>
        public void CancelRespec()
        {
            Reset();
            _respecMode = false;
            _player.Value.Stats.Level = _levelOnRespec;
        }

        public LevelUpService Apply()
        {
            if (_cacheChanges.Count == 0) return this;
            // A respec can only be committed once every point has been spent.
            if (_respecMode && LeftRespecPoints>0) return this;

            var player = _player.Value;
            player.Inventory.RemoveGold(SpentGold);
            // NewLevel is evaluated here, while _cacheChanges and _respecMode still hold the
            // staged state that the steps below clear.
            player.Stats.Level = NewLevel();
            player.MainStats.TransferBaseFrom(_cacheStats);
            player.Stats.OnLevelChanged();
            RequestStatRecalculate(player);
            _cacheChanges.Clear();
            // SpentGold and _cacheStats are not cleared here; the next session starts with Reset.
            _respecMode = false;
            _saveGameService.Save();

            return this;
        }

        private void RequestStatRecalculate(Assets.CodeBase.Gameplay.Mechanics.IAffectable target)
        {
            CreateAffectionEntity.Empty()
                .AddTarget(target)
                .isRequestStatRecalculate = true;
        }


        /// <summary>
        /// In respec, the level is the level on entry minus unspent points: entering at 12 with 4
        /// points left gives 8. Otherwise it is the sum of primary stat changes plus the current
        /// level: +2 Strength and +1 Agility at level 10 gives 13.
        /// </summary>
        public int NewLevel()
        {
            if (_respecMode)
                return _levelOnRespec - LeftRespecPoints;

            return (int)_calculator.PrimaryStatSum(_cacheChanges) + CurrentLevel;
        }

        /// <summary>
        /// The gold still available after the charges staged in this session.
        /// </summary>
        public int CurrentGold => _progress.Progress.InventoryData.Gold - SpentGold;

        public int SpentGold { get; private set; }

        public int LeftRespecPoints { get; private set; }

        public int CurrentLevel => _player.Value.Stats.Level;

        public StatValue CurrentStat(StatsMain statId) => _player.Value.MainStats[statId];

        /// <summary>
        /// Returns null when the stat is not present in the cache.
        /// </summary>
        public StatValue ChangedStat(StatsMain statId)
        {
            _cacheStats.TryGetValue(statId, out var value);
            return value;
        }

        public bool IsStatChanged(StatsMain stat) => _cacheChanges.ContainsKey(stat);

        public LevelUpService UpStat(StatsMain stat)
        {
            if (!_config.IsPrimaryStat(stat))
            {
                Debug.LogError($"{stat} is not a primary stat");
                return this;
            }

            if (!_respecMode && !StatCanBeIncreased(stat))
            {
                Debug.LogError($"Not enough gold");
                return this;
            }
            
            if (_respecMode && !StatCanBeIncreased(stat))
            {
                Debug.LogError($"Not enough respec points");
                return this;
            }
            
            // In normal mode this charges NextPrice, the price of the level this step reaches. For
            // example, at a staged level of 10 it charges Price(11).
            if (!_respecMode)
            {
                SpentGold += NextPrice;
            }
            
            if (_respecMode)
            {
                LeftRespecPoints -= 1;
            }
            
            ChangeStat(stat, 1);
            return this;
        }

        public LevelUpService DownStat(StatsMain stat)
        {
            if (!_config.IsPrimaryStat(stat))
            {
                Debug.LogError($"{stat} is not a primary stat");
                return this;
            }

            // Only stats with a staged difference can be lowered. Through UpStat and DownStat
            // alone, a stat therefore never drops below its starting base.
            if (!StatCanBeDecreased(stat))
            {
                Debug.LogError($"{stat} cannot be decreased");
                return this;
            }
            
            if (!_respecMode)
            {
                // Refunds the price of the current highest staged level before decrementing, which
                // mirrors the charge UpStat made to reach that level.
                SpentGold -= _levelUpPrice.Price(NewLevel());
            }
            
            if (_respecMode)
            {
                LeftRespecPoints += 1;
            }
            
            ChangeStat(stat, -1);
            return this;
        }

        /// <summary>
        /// Skips the gold and point checks; only the primary-stat check applies.
        /// </summary>
        public LevelUpService ChangeStatWithNoGold(StatsMain stat, int value)
        {
            if (!_config.IsPrimaryStat(stat))
            {
                Debug.LogError($"{stat} is not a primary stat");
                return this;
            }

            ChangeStat(stat, value);
            return this;
        }

        /// <summary>
        /// This is an iterator, so the error is logged only when the sequence is enumerated, not
        /// when the method is called.
        /// </summary>
        public IEnumerable<StatsMain> GetDepending(StatsMain statId)
        {
            if (!_config.IsPrimaryStat(statId))
            {
                Debug.LogError($"{statId} is not a primary stat");
                yield break;
            }

            var primaryStatProfile = _config.Profile(statId);
            foreach (var stat in _cacheStats.Keys.Where(stat => primaryStatProfile.DependencyExists(stat)))
            {
                yield return stat;
            }
        }

        /// <summary>
        /// Truncates the float difference toward zero.
        /// </summary>
        public int StatChanged(StatsMain stat) => (int)_cacheChanges.SafeValue(stat);

        public bool StatCanBeIncreased(StatsMain stat)
        {
            if (_respecMode)
                return LeftRespecPoints > 0;
            
            return CurrentGold >= NextPrice;
        }

        public bool StatCanBeDecreased(StatsMain stat) => IsStatChanged(stat);

        public int NextPrice => _levelUpPrice.Price(NewLevel()+1);

        /// <summary>
        /// Rebuilds the diff from scratch. In respec it compares against the initial stats;
        /// otherwise it compares against the player's live main stats. Differences within
        /// float.Epsilon count as no change.
        /// </summary>
        private Dictionary<StatsMain, float> Changes()
        {
            _cacheChanges.Clear();

            var source = _respecMode ? _progress.Progress.InitialStatsData.Stats : _player.Value.MainStats;
            foreach (var pair in source)
            {
                float change = _cacheStats.SafeBase(pair.Key) - pair.Value.Base;
                if (Mathf.Abs(change) > float.Epsilon)
                    _cacheChanges.Add(pair.Key, change);
            }

            return _cacheChanges;
        }

        /// <summary>
        /// The order matters: secondary stats are recalculated before the diff is rebuilt, so the
        /// diff also reflects the updated secondary values.
        /// </summary>
        private void ChangeStat(StatsMain stat, int value)
        {
            _cacheStats.IncrementBase(stat, value);
            _calculator.Calculate(_cacheStats);
            Changes();
        }
    }
}
