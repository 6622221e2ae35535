/*
 * Declares Entitas components for bosses; the attribute on each picks the context, Game or Boss,
 * whose generated code holds it. Field-less classes become boolean flags such as isBossAdd, and
 * classes with a Value field get Add and Replace methods.
 */
using System;
using Entitas;

namespace Gameplay.Bosses
{
    [Game] public class FifthPhaseHpCondition : IComponent { public PhaseConditions.HpPhaseCondition Value; }
    /// <summary>
    /// Keyed by BossPhase, so a phase can have at most one HP condition here.
    /// </summary>
    [Game] public class PhaseHpConditions : IComponent { public System.Collections.Generic.Dictionary<BossPhase, PhaseConditions.HpPhaseCondition> Value; }
    [Game] public class CleaningBossUp : IComponent { }
    [Game] public class WaitingSetup : IComponent { }
    [Game] public class Transforming : IComponent { }
    [Game] public class OpenerPlayed : IComponent { }
    /// <summary>
    /// Set on vessel minions when Devastate spawns them; CountKilledVesselsSystem counts kills of
    /// entities carrying it.
    /// </summary>
    [Game] public class BossAdd : IComponent { }
    [Game] public class StartingSacrificialAttack : IComponent { }
    [Game] public class PerformedSacrificialAttack : IComponent { }
    [Game] public class PerformedAttack : IComponent { }
    [Game] public class PerformedAbility : IComponent { }
    [Game] public class PerformedCastPoint : IComponent { }
    [Game] public class Boss: IComponent { }
    
    [Boss] public class Ability: IComponent { }
    [Boss] public class NextAbilityNodeRequest: IComponent { }
    [Boss] public class DirectedAttackArrays: IComponent { public System.Collections.Generic.List<DirectedAttacks.Behaviors.Array.DirectedAttackArray> Value; }
    [Game] public class Phase: IComponent { public BossPhase Value; }
    
    [Boss] public class BossSpellObject : IComponent { }
}
