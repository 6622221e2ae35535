/*
 * Tracks at most one running cooldown per type id in a dictionary, timed against the injected
 * ITime clock. Callers start cooldowns with SetOnCooldown, read the remaining seconds with
 * GetCooldownState, and can rescale, remove or clear them. Initialize registers with the progress
 * service and starts a 0.15-second UniRx timer that prunes expired entries. Saving stores each
 * cooldown's elapsed time, and loading rebases that onto the current clock, so the remaining time
 * carries over between sessions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Assets.CodeBase.Infrastructure.TimeService;
using Data.Cooldowns;
using Data.Services;
using Infrastructure.Progress;
using Mechanics;
using UniRx;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.Gameplay.Cooldowns
{
    public class CooldownArbiter : ICooldownArbiter, IInitializable, ISavedProgress, ISavedProgressReader
    {
        private readonly ITime _time;
        private readonly IProgressService _progressService;
        /// <summary>
        /// Keyed by TypeId; LoadProgress replaces the whole dictionary rather than merging into it.
        /// </summary>
        private Dictionary<int, Cooldown> _cooldowns = new Dictionary<int, Cooldown>();

        public CooldownArbiter(ITime time, IProgressService progressService)
        {
            _progressService = progressService;
            _time = time;
        }

        public void Initialize()
        {
            _progressService.Register(this);
            // Pruning runs only on this tick, so an expired entry can stay up to 0.15 s. During
            // that time GetCooldownState already reads 0, but SetOnCooldown still ignores the
            // type.
            Observable.Interval(TimeSpan.FromSeconds(.15))
                .Subscribe(_ => MonitorCooldowns())
                .AddTo(Common.Game.CompositeDisposable);
        }

        public void SetOnCooldown(ICooldownable cooldownable, IAffectable producer)
        {
            // Items keep their base cooldown; anything else is cut by the producer's
            // SpellCdDecrease fraction, e.g. 10 s with 0.25 gives 10 - 2.5 = 7.5 s, then passed
            // through ZeroIfNegative.
            float GetFullCooldown()
            {
                if (cooldownable is Item)
                    return cooldownable.Cooldown;

                if (producer.MainStats.TryGetValue(StatsMain.SpellCdDecrease, out var statValue))
                    return (cooldownable.Cooldown - (cooldownable.Cooldown * statValue.Effective)).ZeroIfNegative();

                return cooldownable.Cooldown;
            }

            // An already running cooldown is neither restarted nor lengthened.
            if (!_cooldowns.ContainsKey(cooldownable.TypeId))
            {
                var cd = GetFullCooldown();
                _cooldowns.Add(cooldownable.TypeId, new Cooldown(cooldownable.TypeId, cd, _time.Current));
            }
        }

        /// <summary>
        /// Same no-restart rule, but always uses the base cooldown with no stat reduction.
        /// </summary>
        public void SetOnCooldown(ICooldownable cooldownable)
        {
            if (!_cooldowns.ContainsKey(cooldownable.TypeId))
                _cooldowns.Add(cooldownable.TypeId, new Cooldown(cooldownable.TypeId, cooldownable.Cooldown,
                    _time.Current));
        }

        public float GetCooldownState(ICooldownable item)
        {
            return GetCooldownState(item.TypeId);
        }

        public float GetCooldownState(int typeId)
        {
            if (!_cooldowns.ContainsKey(typeId))
                return 0f;

            var cooldown = _cooldowns[typeId];
            // Remaining seconds, floored at zero: FullTime 5, started at 100, now 103 gives 5 - 3
            // = 2.
            return Mathf.Max(0f, cooldown.FullTime - (_time.Current - cooldown.StartTime));
        }

        public void RemoveCooldown(ICooldownable cooldownable)
        {
            _cooldowns.Remove(cooldownable.TypeId);
        }

        public void ChangeCooldown(ICooldownable cooldownable, float changePercentage)
        {
            if (!_cooldowns.ContainsKey(cooldownable.TypeId))
                return;

            // Scales the full length by (1 + changePercentage) and keeps StartTime, e.g. 10 s with
            // -0.2 becomes 8 s; the result never drops below 0.
            var fullTime = _cooldowns[cooldownable.TypeId].FullTime;
            var changedValue = fullTime * changePercentage;
            _cooldowns[cooldownable.TypeId].FullTime = Mathf.Max(0, fullTime + changedValue);
        }

        public void Reset()
        {
            _cooldowns.Clear();
        }

        private void MonitorCooldowns()
        {
            if (!_cooldowns.Any())
                return;

            // ToArray materialises the expired keys first, because removing from a Dictionary
            // while enumerating it throws.
            foreach (var cd in _cooldowns
                .Where(pair => _time.Current - pair.Value.StartTime >= pair.Value.FullTime)
                .ToArray())
                _cooldowns.Remove(cd.Key);
        }

        public void LoadProgress(ProgressData progress)
        {
            // Saved elapsed time becomes a start time on the current clock: elapsed 3 with clock
            // at 50 gives StartTime 47, so 2 s remain for a 5 s cooldown.
            _cooldowns = progress.CooldownData.Cooldowns.ToDictionary(sample => sample.TypeId, sample =>
                new Cooldown(sample.TypeId, sample.FullTime, _time.Current - sample.TimeElapsed));
        }

        public void UpdateProgress(ProgressData progress)
        {
            // Stores elapsed time rather than the absolute start, since the clock value is not
            // meaningful across sessions.
            progress.CooldownData.Cooldowns = _cooldowns.Values.Select(cooldown =>
                    new CooldownSample(cooldown.TypeId, cooldown.FullTime, _time.Current - cooldown.StartTime))
                .ToList();
        }
    }
}
