/*
 * Declares Entitas component types. Fields hold Unity view objects, interfaces, positions and
 * numbers, while classes with no fields act as flags whose presence on an entity is the whole
 * signal. Context attributes such as Game, Attack, Boss, Effect and Affection choose which
 * contexts generate each component, and classes without one go to the generator's default context.
 * Some classes implement ISavedComponent instead of IComponent. Index attributes turn a field into
 * a lookup key, and the Cleanup and Unique attributes change lifetime and multiplicity.
 */
using Abstract;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.View.Abstract;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using Assets.CodeBase.View.Controllers.FX;
using CodeBase.View.Controllers.Hero.Death;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.StageDialogs;
using Assets.CodeBase.View.UI;
using CodeBase.View.UI.BuildupEffects;
using View.UI.QuickBar;
using CodeBase.View.UI.StatusEffects;
using Assets.CodeBase.View.UI.UIControls;
using CodeBase.Data.Knowledge;
using CodeBase.Gameplay.Conditions;
using Data.Knowledge;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Infrastructure.EntitySerialization.ComponentSerialization;
using Infrastructure.InputService;
using Mechanics;
using UnityEngine;
using Gameplay.Combat.Attacks;
using Gameplay.EffectProcessing;
using Gameplay.Optimization.CombatPhysics;

namespace Gameplay.Components
{

    /// <summary>
    /// Shared by the Game, Boss and Effect contexts, so each of them gets its own generated
    /// accessors for the IAffectable reference.
    /// </summary>
    [Game, Boss, Effect]
    public class Affectable : ISavedComponent
    {
        public IAffectable Value;
    }

    [Game, Attack, Boss, Effect]
    public class Damage : ISavedComponent
    {
        public float Value;
    }

    /// <summary>
    /// WorldPosition is generated in five contexts, more than any other component here, while
    /// LocalPosition below has no context attribute.
    /// </summary>
    [Game, Attack, Boss, Affection, Effect]
    public class WorldPosition : ISavedComponent
    {
        public Vector3 Value;
    }

    public class LocalPosition : IComponent
    {
        public Vector3 Value;
    }

    /// <summary>
    /// NowFighting and the other empty classes carry no data, so Entitas generates a boolean flag
    /// for each, and adding or removing the component is the only change.
    /// </summary>
    public class NowFighting : IComponent
    {
    }

    public class ReadyForRiposteDamage : IComponent
    {
    }

    /// <summary>
    /// The generator drops the Component suffix, so this class and the other classes ending in
    /// Component get accessors named without it.
    /// </summary>
    public class LastDamageSourceComponent : IComponent
    {
        public LastDamageSource Value;
    }

    [Game, Attack]
    public class FrontOrder : IComponent
    {
        public int Value;
    }

    public class FrontOrderable : IComponent
    {
        public IFrontOrderable Value;
    }

    public class Conductor : IComponent
    {
        public EnemyConductor Value;
    }

    public class HitDetector : IComponent
    {
        public Collider2D Collider;
    }

    public class StatusDisplay : IComponent
    {
        public StatusEffectsController Value;
    }

    public class BuildupDisplay : IComponent
    {
        public BuildupEffectsController Value;
    }

    /// <summary>
    /// The four bars share the StatBar type but need separate classes, because an entity holds at
    /// most one component of each class.
    /// </summary>
    public class RageBar : IComponent
    {
        public StatBar Value;
    }

    public class OverheatBar : IComponent
    {
        public StatBar Value;
    }

    public class BuildupBar : IComponent
    {
        public StatBar Value;
    }
    
    public class StaminaBar : IComponent
    {
        public StatBar Value;
    }
    
    public class ShowStaminaBar : IComponent
    {
    }

    public class OverheatWatcher : IComponent
    {
        public IOverheatWatcher Value;
    }

    public class WatchingSkillId : IComponent
    {
        public int Value;
    }

    /// <summary>
    /// StaminaCost and StaminaDrainCoeff exist only in the Effect context.
    /// </summary>
    [Effect]
    public class StaminaCost : ISavedComponent
    {
        public float Value;
    }

    [Effect]
    public class StaminaDrainCoeff : ISavedComponent
    {
        public float Value;
    }

    /// <summary>
    /// Rage lives in Game and Affection, but MaxRage has no context attribute, so MaxRage is
    /// generated only in the default context.
    /// </summary>
    [Game, Affection]
    public class Rage : ISavedComponent
    {
        public float Value;
    }

    public class MaxRage : IComponent
    {
        public float Value;
    }

    public class MaxReached : IComponent
    {
    }

    [Game, Boss]
    public class GameObj : IComponent
    {
        public GameObject Value;
    }

    public class Appearance : IComponent
    {
        public IAppearance Value;
    }

    public class GameMonster : IComponent
    {
        public IGameMonster Value;
    }

    public class FullscreenDeathFx : IComponent
    {
        public DeathAnimator Value;
    }

    public class SpawnOnDeathPlayed : IComponent
    {
        public GameObject Value;
    }

    /// <summary>
    /// Primary index: each int maps to at most one entity, and adding a second entity with the same
    /// value throws.
    /// </summary>
    public class FxId : IComponent
    {
        [PrimaryEntityIndex]
        public int Value;
    }

    /// <summary>
    /// Non-unique index in the Effect context, so one int can return many entities.
    /// </summary>
    [Effect]
    public class FxLink : IComponent
    {
        [EntityIndex]
        public int Value;
    }

    public class AliveUntilEffectUnapplied : IComponent
    {
    }

    public class ChoicesComponent : IComponent
    {
        public Choices Value;
    }

    public class KnowledgeComponent : IComponent
    {
        public DialogKnowledge Value;
    }

    public class TransformComponent : IComponent
    {
        public Transform Value;
    }

    public class Killed : IComponent
    {
    }

    public class ToughnessComponent : IComponent
    {
        public Toughness Value;
    }

    public class ToughDamageModifier : IComponent
    {
        public float Value;
    }

    public class PlayerRespawnRequest : IComponent
    {
    }

    public class Hero : IComponent
    {
    }

    public class MaterialComponent : IComponent
    {
        public Material Value;
    }

    public class CameraShake : IComponent
    {
    }

    public class LightShake : IComponent
    {
    }

    public class StrongShake : IComponent
    {
    }

    public class SuperStrongShake : IComponent
    {
    }

    public class LongZoomLightShake : IComponent
    {
    }
    
    public class Neutralized : IComponent
    {
    }

    public class PivotTransform : IComponent
    {
        public Transform Value;
    }

    public class PivotScreenPosition : IComponent
    {
        public Vector2 Value;
    }

    public class DefencePivotTransform : IComponent
    {
        public Transform Value;
    }

    public class DefencePivotScreenPosition : IComponent
    {
        public Vector2 Value;
    }

    public class MousePosition : IComponent
    {
        public Vector2 Value;
    }

    public class LockTarget : IComponent
    {
    }

    public class LockTargetParent : IComponent
    {
        public Transform Value;
    }

    public class LockTargetMark : IComponent
    {
        public GameObject Value;
    }

    public class LockedOnTarget : IComponent
    {
    }

    public class DefendingFromTarget : IComponent
    {
    }

    /// <summary>
    /// Both rubber components reuse RubberStickCursorMode as separate classes, so attack and
    /// defence modes can sit on one entity at once.
    /// </summary>
    public class RubberMode : IComponent
    {
        public RubberStickCursorMode Value;
    }

    public class RubberDefenceMode : IComponent
    {
        public RubberStickCursorMode Value;
    }

    public class UnlockTargets : IComponent
    {
    }

    public class LockTargets : IComponent
    {
    }

    public class StartDefenceMode : IComponent
    {
    }

    public class FinishDefenceMode : IComponent
    {
    }
    
    public class SwitchTargetsRight : IComponent
    {
    }

    public class SwitchTargetsLeft : IComponent
    {
    }

    public class QuestMarkComponent : IComponent
    {
        public EntityQuestMark Value;
    }

    /// <summary>
    /// Entitas generates a cleanup system that destroys every entity carrying this component when
    /// it runs, so such entities last only until that pass.
    /// </summary>
    [Cleanup(CleanupMode.DestroyEntity)]
    public class DodgeSpellUsed : IComponent
    {
    }

    public class Cursor : IComponent
    {
        public ICursor Value;
    }

    public class CombatCursorHidden : IComponent
    {
    }

    /// <summary>
    /// Unique: at most one entity in the context may carry this flag, and the generator exposes it
    /// from the context itself.
    /// </summary>
    [Unique]
    public class Paused : IComponent
    {
    }

    /// <summary>
    /// Destructed is a flag in the Game, Attack and Effect contexts.
    /// </summary>
    [Game, Attack, Effect]
    public class Destructed : IComponent
    {
    }

    public class FollowingPlayer : IComponent
    {
    }

    public class EnemyPack : IComponent
    {
    }

    public class Stopped : IComponent
    {
    }

    public class Reached : IComponent
    {
    }

    public class Offset : IComponent
    {
        public Vector3 Value;
    }

    public class FollowingZone : IComponent
    {
        public FollowZone Value;
    }
}
