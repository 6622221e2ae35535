/*
 * Turns the nodes produced by an ability sequence generator into boss ability entities that are
 * ready to run. ChooseNextAbility drives the main sequence and CheckNextParallelAbility drives the
 * parallel track. Both ask the generator for a node and pass it to SetupNextAbility. That method
 * either creates a pause entity, or uses the BossAbility-to-component-index table to find the
 * first supplied ability entity that has the matching component, marks it ready and active, and
 * copies the node's settings onto it. All node durations pass through a shared duration modifier
 * before they become delays, and a pause flag set by Pause blocks both selection methods until
 * Unpause or a fresh Initialize.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.Gameplay.Bosses.Common.Summon;
using Gameplay.Components;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Bosses.Midgets;
using UnityEngine;

namespace Gameplay.Bosses.AbilityScenarios.Sequences
{
    /// <summary>
    /// State here is per instance: the generator, the pause flag, the owner and the duration
    /// modifier all belong to one picker.
    /// </summary>
    public class BossAbilityPicker : IBossAbilityPicker
    {
        /// <summary>
        /// Length of the filler pause created when no node can be used, before the modifier is
        /// applied; for example, 1 second at modifier 1 or 0.5 second at modifier 2.
        /// </summary>
        private const float PlaceholderPauseDuration = 1f;

        /// <summary>
        /// Maps each ability kind a node can carry to the entity component index that identifies
        /// the ability entity for it. MarkMatchingAbilityReady looks up nextNode.Id here and throws
        /// when a kind is absent, so any BossAbility used in a graph needs an entry. Initializer
        /// indexer syntax overwrites a repeated key instead of throwing.
        /// </summary>
        private readonly Dictionary<BossAbility, int> _componentLookupById =
            new Dictionary<BossAbility, int>
            {
                [BossAbility.StartCast] = 118,
                [BossAbility.EndCast] = 115,
                [BossAbility.ThrowProjectile] = 109,
                [BossAbility.Attack] = 75,
                [BossAbility.ApplyEffect] = 71,
                [BossAbility.Summon] = 69,
                [BossAbility.Spawn] = 95,
                [BossAbility.ThrowCustomProjectiles] = 107,
                [BossAbility.Teleport] = 104,
                [BossAbility.CastForDuration] = 77,
                [BossAbility.ApplyEffectOnCastPoint] = 73,
                [BossAbility.ApplyEffectOnAbility] = 72,
                [BossAbility.StartEmitEffects] = 100,
                [BossAbility.EndEmitEffects] = 87,
                [BossAbility.PlayAbility] = 90,
                [BossAbility.ThrowObjects] = 108,
                [BossAbility.ShootingAttack] = 94,
                [BossAbility.AllyAttack] = 59,
                [BossAbility.AllyCastForDuration] = 60,
                [BossAbility.AllyThrowCustomProjectiles] = 70,
                [BossAbility.AllySpawn] = 66,
                [BossAbility.AllyApplyEffectOnAbility] = 58,
                [BossAbility.AllyStartCast] = 67,
                [BossAbility.AllyEndCast] = 61,
                [BossAbility.AllyStartEmitEffects] = 68,
                [BossAbility.AllyEndEmitEffects] = 62,
                [BossAbility.AllyPlayAbility] = 63,
                [BossAbility.MidgetBossPikes] = 128,
                [BossAbility.MidgetBossSummon] = 127,
                [BossAbility.MidgetBossEnhancedPikes] = 123,
                [BossAbility.MidgetBossDevastate] = 122,
                [BossAbility.DirectedAttack1] = 80,
                [BossAbility.DirectedAttack1] = 80,
                [BossAbility.DirectedAttack2] = 81,
                [BossAbility.DirectedAttack2] = 81,
                [BossAbility.DirectedAttack3] = 82,
                [BossAbility.DirectedAttack3] = 82,
                [BossAbility.DirectedAttack4] = 83,
                [BossAbility.DirectedAttack5] = 84,
                [BossAbility.DirectedAttack6] = 85,
                [BossAbility.MagicianDisappear] = 114,
                [BossAbility.ElectricTwinsActivateFields] = 1,
                [BossAbility.PaperDragonBeam] = 79,
                [BossAbility.PaperDragonRopedObjects] = 55,
                [BossAbility.PaperDragonDropBombs] = 54,
                [BossAbility.LeechPrinceBeamedAttacks] = 23,
                [BossAbility.MasterOfTheMillCrowStorm] = 30,
                [BossAbility.MasterOfTheMillWind] = 79,
                [BossAbility.TormentressShrapnel] = 8,
                [BossAbility.TormentressGhostShip] = 5,
                [BossAbility.WitchhunterUltimateSword] = 112,
                [BossAbility.FirstHeroSolutionResolve] = 21
            };

        /// <summary>
        /// Null until Initialize runs; the two selection methods tolerate that through ?., but
        /// Interrupt does not.
        /// </summary>
        private IAbilitySequenceGenerator _generator;
        /// <summary>
        /// Set by Pause and cleared by Unpause and by both Initialize overloads. While it is true,
        /// both selection methods return without touching the generator or the entities.
        /// </summary>
        private bool _isPaused;
        /// <summary>
        /// Divisor applied to every node duration by DurationAfterModifier. A value of 1 leaves
        /// durations unchanged, values above 1 shorten them, and values at or below 0 turn them
        /// into float.MaxValue.
        /// </summary>
        private float _nodeDurationModifier = 1;
        /// <summary>
        /// Entity whose isDisabledForRiposte flag stalls selection; a null owner or a null attached
        /// entity counts as not disabled.
        /// </summary>
        private IAffectable _owner;

        /// <summary>
        /// Builds a fresh AbilitySequenceGenerator for the graph. Calling this again replaces the
        /// previous generator and clears the pause flag.
        /// </summary>
        public void Initialize(AbilitySequenceGraph abilitySequenceGraph, IAffectable owner)
        {
            _owner = owner;
            _generator = new AbilitySequenceGenerator();
            _generator.Initialize(abilitySequenceGraph, owner);
            _isPaused = false;
        }

        /// <summary>
        /// Same as the other overload but with a caller-supplied generator, which this method
        /// initializes with the graph and owner; passing null throws at the Initialize call.
        /// </summary>
        public void Initialize(AbilitySequenceGraph abilitySequenceGraph, IAbilitySequenceGenerator generator,
            IAffectable owner)
        {
            _owner = owner;
            _generator = generator;
            _generator.Initialize(abilitySequenceGraph, owner);
            _isPaused = false;
        }

        /// <summary>
        /// Picks the main-track step, and the order of checks matters. A paused picker neither
        /// spawns filler pauses nor advances the generator. A riposte-disabled owner gets a filler
        /// pause instead of a real node, and the generator is not asked for one. A null node, which
        /// includes the case where no generator is set, also yields a filler pause.
        /// </summary>
        public void ChooseNextAbility(IEnumerable<BossEntity> abilities)
        {
            if (_isPaused)
            {
                return;
            }

            if (_owner?.AttachedEntity()?.isDisabledForRiposte == true)
            {
                CreateSequencePause();
                return;
            }

            // Logged before the null check so that an exhausted or empty sequence shows up as NULL
            // in the log.
            AbilityNode nextNode = _generator?.Next();
            LogNode(nextNode);

            if (nextNode == null)
            {
                CreateSequencePause();
                return;
            }

            // Ability entities are reused across selections, so isParallel is reset here in case
            // an earlier parallel pick set it.
            SetupNextAbility(abilities, nextNode)
                .With(x => x.isParallel = false);

            void LogAbility()
            {
            }

            LogAbility();
        }

        /// <summary>
        /// Picks an optional step for the parallel track. Unlike ChooseNextAbility, every guard and
        /// a null node end silently without creating a filler pause, so the parallel track simply
        /// idles.
        /// </summary>
        public void CheckNextParallelAbility(IEnumerable<BossEntity> abilities)
        {
            if (_isPaused)
            {
                return;
            }

            if (_owner?.AttachedEntity()?.isDisabledForRiposte == true)
            {
                return;
            }

            AbilityNode nextNode = _generator?.NextParallel();

            if (nextNode == null)
            {
                return;
            }

            BossEntity selected = SetupNextAbility(abilities, nextNode)
                .With(x => x.isParallel = true);

            Debug.Log($"<color=yellow> Parallel ability: {selected} </color>");
        }

        /// <summary>
        /// Creates a filler pause on the main track lasting PlaceholderPauseDuration scaled by the
        /// modifier: 1 / 2 = 0.5 seconds at modifier 2, and float.MaxValue at modifier 0.
        /// </summary>
        private void CreateSequencePause()
        {
            BossEntity pause = CreateBossEntity.AsAbilitySequencePause(
                    DurationAfterModifier(PlaceholderPauseDuration))
                .With(x => x.isParallel = false);

            Debug.Log($"<color=gray> Placeholder Pause: {pause} </color>");
        }

        /// <summary>
        /// Converts a node into a prepared entity. Pause and entry-pause nodes become new pause
        /// entities with the modified duration. Every other node type goes through
        /// MarkMatchingAbilityReady, which also adds the modified node duration as a delay, and
        /// then has its node-specific settings copied onto that entity as components. A node type
        /// without its own case falls through to the discard arm and is only readied, with no extra
        /// components.
        /// </summary>
        private BossEntity SetupNextAbility(IEnumerable<BossEntity> abilities, AbilityNode nextNode)
        {
            // Arms are tested top to bottom and the first matching type wins, so a derived node
            // type must be listed above its base. For an optional setting, a Replace guarded by
            // the node's value is paired with a Remove guarded by the entity still having the
            // component, which clears data left by an earlier selection. For spawn lifetimes,
            // CustomLifeTime is applied after Duration and wins: CustomizeLifetime and
            // LifeTimeAsDuration true, Duration 3 and CustomLifeTime 5 give lifetime 5. Lifetime
            // uses the unmodified duration.
            return nextNode switch
            {
                PauseNode => CreateBossEntity.AsAbilitySequencePause(DurationAfterModifier(nextNode.Duration)),
                EntryPauseNode => CreateBossEntity.AsAbilitySequencePause(
                    DurationAfterModifier(nextNode.Duration)),
                AttackNode attackNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceIndex(attackNode.Index)
                    .ReplaceEffects(attackNode.Effects)
                    .ReplaceAttackProjectile(attackNode.Projectile),
                ShootingAttackNode shootingAttackNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceIndex(shootingAttackNode.Index)
                    .ReplaceAttackSettings(shootingAttackNode.Settings)
                    .ReplaceBulletPrefab(shootingAttackNode.BulletPrefab)
                    .ReplaceSelectedSpawnPoints(shootingAttackNode.SpawnPoints),
                AllyAttackNode allyAttackNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceAllyPositions(allyAttackNode.Allies)
                    .ReplaceIndex(allyAttackNode.Index)
                    .ReplaceEffects(allyAttackNode.Effects)
                    .ReplaceAttackProjectile(allyAttackNode.Projectile),
                ApplyEffectNode applyEffectNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceApplyEffectTarget(applyEffectNode.Target)
                    .ReplaceEffects(applyEffectNode.Effects)
                    .Do(x => x.ReplaceSelectedSpawnPoints(applyEffectNode.SpawnPoints),
                        applyEffectNode.Target == ApplyEffectTarget.SpawnPoints)
                    .Do(x => x.RemoveSelectedSpawnPoints(),
                        x => x.hasSelectedSpawnPoints &&
                             applyEffectNode.Target != ApplyEffectTarget.SpawnPoints),
                ApplyEffectOnAbilityNode applyEffectOnAbilityNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceIndex(applyEffectOnAbilityNode.Index)
                    .ReplaceEffects(applyEffectOnAbilityNode.Effects)
                    .Do(x => x.ReplaceTargetAllyPositions(applyEffectOnAbilityNode.TargetAllies),
                        !applyEffectOnAbilityNode.TargetAllies.IsNullOrEmpty())
                    .Do(x => x.RemoveTargetAllyPositions(),
                        x => x.hasTargetAllyPositions && applyEffectOnAbilityNode.TargetAllies.IsNullOrEmpty()),
                AllyApplyEffectOnAbilityNode allyApplyEffectOnAbilityNode => MarkMatchingAbilityReady(abilities,
                        nextNode)
                    .ReplaceAllyPosition(allyApplyEffectOnAbilityNode.Ally)
                    .ReplaceIndex(allyApplyEffectOnAbilityNode.Index)
                    .ReplaceEffects(allyApplyEffectOnAbilityNode.Effects)
                    .Do(x => x.ReplaceTargetAllyPositions(allyApplyEffectOnAbilityNode.TargetAllies),
                        !allyApplyEffectOnAbilityNode.TargetAllies.IsNullOrEmpty())
                    .Do(x => x.RemoveTargetAllyPositions(),
                        x => x.hasTargetAllyPositions &&
                             allyApplyEffectOnAbilityNode.TargetAllies.IsNullOrEmpty()),
                ApplyEffectOnCastPointNode applyEffectOnCastPointNode => MarkMatchingAbilityReady(abilities,
                    nextNode).ReplaceEffects(applyEffectOnCastPointNode.Effects),
                SummonNode summonNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceSummonTypeIds(summonNode.AllyIds)
                    .ReplaceIndex(summonNode.Index)
                    .ReplaceAllyPosition(summonNode.AllyPosition),
                SpawnNode spawnNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceSelectedSpawnPoints(spawnNode.SpawnPoints)
                    .ReplaceRandomSpawnSettings(spawnNode.RandomSettings)
                    .ReplaceSpawnPrefab(spawnNode.SpawnPrefab)
                    .ReplaceAbilityCustomData(spawnNode.CustomData)
                    .Do(x => x.ReplaceLifeTime(spawnNode.Duration),
                        spawnNode.CustomizeLifetime && spawnNode.LifeTimeAsDuration)
                    .Do(x => x.ReplaceLifeTime(spawnNode.CustomLifeTime),
                        spawnNode.CustomizeLifetime && spawnNode.CustomLifeTime > 0)
                    .Do(x => x.RemoveLifeTime(), x => x.hasLifeTime && !spawnNode.CustomizeLifetime)
                    .With(x => x.isWithoutCastPoint = spawnNode.WithoutCastPoint),
                ThrowObjectsNode throwObjectsNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceSelectedSpawnPoints(throwObjectsNode.SpawnPoints)
                    .ReplaceRandomSpawnSettings(throwObjectsNode.RandomSettings)
                    .ReplaceSpeed(throwObjectsNode.Speed)
                    .ReplaceThrowableObjectPrefab(throwObjectsNode.Prefab)
                    .With(x => x.isWithoutCastPoint = throwObjectsNode.WithoutCastPoint),
                AllySpawnNode allySpawnNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceSelectedSpawnPoints(allySpawnNode.SpawnPoints)
                    .ReplaceRandomSpawnSettings(allySpawnNode.RandomSettings)
                    .ReplaceAllyPosition(allySpawnNode.Ally)
                    .ReplaceSpawnPrefab(allySpawnNode.SpawnPrefab)
                    .Do(x => x.ReplaceLifeTime(allySpawnNode.Duration),
                        allySpawnNode.CustomizeLifetime && allySpawnNode.LifeTimeAsDuration)
                    .Do(x => x.ReplaceLifeTime(allySpawnNode.CustomLifeTime),
                        allySpawnNode.CustomizeLifetime && allySpawnNode.CustomLifeTime > 0)
                    .Do(x => x.RemoveLifeTime(),
                        x => x.hasLifeTime && !allySpawnNode.CustomizeLifetime)
                    .With(x => x.isWithoutCastPoint = allySpawnNode.WithoutCastPoint),
                StartCastNode startCastNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceCastIndex(startCastNode.CastIndex)
                    .ReplaceAbilityCustomData(startCastNode.CustomData),
                EndCastNode endCastNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceAbilityCustomData(endCastNode.CustomData),
                AllyStartCastNode allyStartCastNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceAllyPositions(allyStartCastNode.Allies)
                    .ReplaceCastIndex(allyStartCastNode.CastIndex),
                AllyEndCastNode allyEndCastNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceAllyPositions(allyEndCastNode.Allies),
                CastForDurationNode castForDurationNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceCastDuration(castForDurationNode.Duration)
                    .ReplaceCastIndex(castForDurationNode.CastIndex),
                AllyCastForDurationNode allyCastForDurationNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceAllyPosition(allyCastForDurationNode.Ally)
                    .ReplaceCastDuration(allyCastForDurationNode.Duration)
                    .ReplaceCastIndex(allyCastForDurationNode.CastIndex),
                StartEmitEffectsNode startEmitEffectsNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceEmitParams(startEmitEffectsNode.EmitParams),
                AllyStartEmitEffectsNode allyStartEmitEffectsNode => MarkMatchingAbilityReady(abilities,
                        nextNode)
                    .ReplaceAllyPositions(allyStartEmitEffectsNode.Allies)
                    .ReplaceEmitParams(allyStartEmitEffectsNode.EmitParams),
                AllyEndEmitEffectsNode allyEndEmitEffectsNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceAllyPositions(allyEndEmitEffectsNode.Allies),
                PlayAbilityNode playAbilityNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceIndex(playAbilityNode.Index),
                TeleportNode teleportNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceIndex(teleportNode.Index),
                AllyPlayAbilityNode allyPlayAbilityNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceAllyPositions(allyPlayAbilityNode.Allies)
                    .ReplaceIndex(allyPlayAbilityNode.Index),
                ChanneledBeamNode channeledBeamNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceCastIndex(channeledBeamNode.CastIndex),
                CustomThrowProjectilesNode throwProjectilesNode => MarkMatchingAbilityReady(abilities,
                        nextNode)
                    .ReplaceProjectileParams(throwProjectilesNode.Projectile)
                    .With(x => x.isWithoutCastPoint = throwProjectilesNode.WithoutCastPoint),
                AllyCustomThrowProjectilesNode allyThrowProjectilesNode => MarkMatchingAbilityReady(abilities,
                        nextNode)
                    .ReplaceAllyPosition(allyThrowProjectilesNode.Ally)
                    .ReplaceProjectileParams(allyThrowProjectilesNode.Projectile)
                    .With(x => x.isWithoutCastPoint = allyThrowProjectilesNode.WithoutCastPoint),
                ShrapnelShotNode shrapnelShotNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceEffects(shrapnelShotNode.Effects)
                    .ReplaceDelayDuration(shrapnelShotNode.FallDelay),
                SolutionResolveNode solutionResolveNode => MarkMatchingAbilityReady(abilities, nextNode)
                    .ReplaceDelayDuration(solutionResolveNode.SolutionDuration)
                    .ReplaceSelectedSpawnPoints(new List<SpawnPointId>()
                        { solutionResolveNode.SpawnPointId })
                    .ReplaceFirstHeroArtifact(solutionResolveNode.Artifact)
                    .Do(x => x.ReplaceUnfairDiceConfig(solutionResolveNode.UnfairDiceConfig),
                        solutionResolveNode.UnfairDiceConfig != null)
                    .Do(x => x.RemoveUnfairDiceConfig(),
                        x => x.hasUnfairDiceConfig && solutionResolveNode.UnfairDiceConfig == null),
                _ => MarkMatchingAbilityReady(abilities, nextNode)
            };
        }

        /// <summary>
        /// Takes effect on the next node or filler pause. Delays already added to entities keep the
        /// value computed when they were selected.
        /// </summary>
        public void SetDurationModifier(float modifier)
        {
            _nodeDurationModifier = modifier;
        }

        /// <summary>
        /// Forwards to the generator and ignores the pause flag. Initialize must have run first,
        /// since _generator is used here without a null check.
        /// </summary>
        public void Interrupt()
        {
            _generator.Interrupt();
        }

        /// <summary>
        /// Only blocks new selections; entities already readied keep their delays and flags.
        /// </summary>
        public void Pause()
        {
            _isPaused = true;
        }

        /// <summary>
        /// Selection resumes on the next ChooseNextAbility or CheckNextParallelAbility call; steps
        /// skipped while paused are not replayed.
        /// </summary>
        public void Unpause()
        {
            _isPaused = false;
        }

        /// <summary>
        /// Resolves the node's ability kind to a component index and readies the first entity that
        /// has it. The unmodified node duration is passed on, so MakeAbilityWithComponentIndexReady
        /// both scales it and decides whether to add a delay.
        /// </summary>
        private BossEntity MarkMatchingAbilityReady(IEnumerable<BossEntity> abilities, AbilityNode nextNode)
        {
            if (_componentLookupById.TryGetValue(nextNode.Id, out int componentIndex))
            {
                return MakeAbilityWithComponentIndexReady(componentIndex, abilities, nextNode.Duration);
            }

            // An ability kind missing from _componentLookupById is treated as an error, not as a
            // skipped step.
            throw new KeyNotFoundException($"No component index found for {nextNode.Id}");
        }

        /// <summary>
        /// Scans abilities in enumeration order and readies only the first entity carrying
        /// componentIndex, so if several entities share the component, the later ones are never
        /// chosen. Returns null when none matches. The -1 default doubles as the no-delay marker.
        /// </summary>
        private BossEntity MakeAbilityWithComponentIndexReady(int componentIndex,
            IEnumerable<BossEntity> abilities, float duration = -1)
        {
            foreach (BossEntity ability in abilities)
            {
                if (!ability.HasComponent(componentIndex))
                {
                    continue;
                }

                // A delay is added only for durations above -1, so a duration of 0 still adds a
                // zero delay. For example, duration 2 at modifier 2 adds delay 1, while -1 adds
                // none. isReady and isActiveAbility are set in every case.
                ability
                    .With(x => x.AddDelay(DurationAfterModifier(duration)), duration > -1)
                    .With(x => x.isReady = true)
                    .isActiveAbility = true;

                return ability;
            }

            return null;
        }

        /// <summary>
        /// Scales a duration by dividing it by the modifier: 3 at modifier 1.5 becomes 2, and at
        /// modifier 0.5 it becomes 6.
        /// </summary>
        private float DurationAfterModifier(float duration)
        {
            // A zero modifier would divide by zero and a negative one would flip the sign, so both
            // map to float.MaxValue instead.
            if (_nodeDurationModifier <= 0)
            {
                return float.MaxValue;
            }

            return duration / _nodeDurationModifier;
        }

        /// <summary>
        /// Writes one debug line per main-track node: its name, the attack index for attack nodes,
        /// the custom data joined with |, and the duration in 0.00 format with a leading space. A
        /// null node logs NULL. For example, an attack node named Slash with index 2, custom data a
        /// and b and duration 1.5 logs 'Slash 2 a|b  1.50'.
        /// </summary>
        private static void LogNode(AbilityNode nextNode)
        {
            // Only AttackNode contributes an index; every other node type adds an empty string,
            // which leaves a double space in the line.
            string AttackNodeInfo()
            {
                return nextNode switch
                {
                    AttackNode at => at.Index.ToString(),
                    _ => ""
                };
            }

            string str = "NULL";
            if (nextNode != null)
            {
                // A null CustomData becomes an empty string, because string.Join throws on a null
                // collection.
                str = $"{nextNode.name} {AttackNodeInfo()} " +
                      $"{(nextNode.CustomData == null ? "" : string.Join("|", nextNode.CustomData))}" +
                      $" {nextNode.Duration: 0.00}";
            }

            Debug.Log(str ?? "");
        }
    }
}
