using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Triggers;
using Assets.CodeBase.View.Controllers.Actor.Components;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.StageDialogs;
using CodeBase.Gameplay.Dialogs.StageDialogs;
using Gameplay.Dialogs.StageDialogs;
using I2.Loc;
using UnityEngine;
using Color = UnityEngine.Color;

namespace Assets.CodeBase.StaticData.Dialogs
{
    /// <summary>
    /// A bunch of extension methods to ease up dialog scenario creation.
    /// </summary>
    public static class ScenarioExtensions
    {
        public static StageDialogScenario Turn(this StageDialogScenario scenario, string actorName, bool toPlayer)
        {
            InitLines(scenario);
            // Each call appends a line, so the order of calls is the order in which lines play.
            scenario.Lines.Add(new DialogLine()
            {
                ActorName = actorName,
                TurnToPlayer = toPlayer
            });
            return scenario;
        }

        #region Control flow

        /// <summary>
        /// Converts a text into a player line with callback to retrieve new dialog lines from.
        /// </summary>
        public static PlayerLine ToPlayerLine(this string text, string term, Func<IEnumerable<DialogLine>> getLines)
        {
            return new PlayerLine(text, term)
            {
                GetLinesFunc = getLines
            };
        }

        /// <summary>
        /// Converts a text into a player line with callback to retrieve new dialog lines from.
        /// </summary>
        public static PlayerLine ToPlayerLine(this string text, string term, bool ignoreUsed,
            Func<IEnumerable<DialogLine>> getLines)
        {
            return new PlayerLine(text, term)
            {
                GetLinesFunc = getLines,
                IgnoreUsed = ignoreUsed
            };
        }

        /// <summary>
        /// A negative "If" condition for readability.
        /// </summary>
        public static Func<bool> Not(this object a, Func<bool> condition)
        {
            // The receiver is never read; it only lets Not be called as an extension. The
            // condition is checked lazily, each time the returned function runs.
            return () => !condition.Invoke();
        }

        #endregion

        #region Condition

        /// <summary>
        /// A line insertion that fires only if a condition succeeds.
        /// </summary>
        public static DialogLine Then(this Func<bool> condition, Func<IEnumerable<DialogLine>> getLines)
        {
            return new DialogLine()
            {
                InsertLines = () => condition.Invoke() ? getLines.Invoke() : null
            };
        }

        /// <summary>
        /// A line insertion that fires only if a condition succeeds.
        /// </summary>
        public static DialogLine Then(this Func<bool> condition, Func<DialogLine> getLine)
        {
            return new DialogLine()
            {
                InsertLines = () => condition.Invoke() ? new[] { getLine() } : null
            };
        }

        /// <summary>
        /// A player line that is returned only if a condition succeeds.
        /// </summary>
        public static PlayerLine Then(this Func<bool> condition, Func<PlayerLine> getLine)
        {
            // Unlike the DialogLine overloads, this checks the condition right away, when the
            // reply list is built, not later when the line is played; a false condition gives
            // null.
            return condition.Invoke() ? getLine() : null;
        }

        /// <summary>
        /// An "Or" condition.
        /// </summary>
        public static Func<bool> Or(this Func<bool> condition, Func<bool> alternative)
        {
            // Short-circuits: alternative is only checked when condition is false.
            return () => condition() || alternative();
        }

        /// <summary>
        /// An "And" condition.
        /// </summary>
        public static Func<bool> And(this Func<bool> condition, Func<bool> alternative)
        {
            // Short-circuits: alternative is only checked when condition is true.
            return () => condition() && alternative();
        }

        /// <summary>
        /// An "Else" condition.
        /// </summary>
        public static PlayerLine Else(this PlayerLine playerLine, Func<PlayerLine> getLine)
        {
            // Pairs with the PlayerLine Then: a null from a failed condition is replaced by the
            // alternative, which is built only in that case.
            return playerLine ?? getLine();
        }

        /// <summary>
        /// An "Else" condition.
        /// </summary>
        public static DialogLine Else(this DialogLine line, Func<IEnumerable<DialogLine>> getLines)
        {
            return new DialogLine()
            {
                InsertLines = () => line.InsertLines() == null ? getLines() : line.InsertLines()
            };
        }

        /// <summary>
        /// An "Else" condition.
        /// </summary>
        public static DialogLine Else(this DialogLine line, Func<DialogLine> getLine)
        {
            return new DialogLine()
            {
                InsertLines = () => line.InsertLines() == null ? new[] { getLine() } : line.InsertLines()
            };
        }
        #endregion
        
        #region Dialog line extensions

        /// <summary>
        /// The hero tumbles. What it does is missing from the source; it is a blank placeholder line.
        /// </summary>
        public static DialogLine Tumbles(this Assets.CodeBase.Gameplay.Player player)
        {
            return new DialogLine
            {
                InsertLines = () => null
            };
        }

        /// <summary>
        /// Indicates that a speaking dude should turn to a different actor.
        /// </summary>
        public static DialogLine Turns(this string actor, bool toPlayer)
        {
            return new DialogLine
            {
                ActorName = actor,
                TurnToPlayer = toPlayer
            };
        }

        /// <summary>
        /// Indicates that a speaking dude should turn to a different actor.
        /// </summary>
        public static DialogLine TurnsTo(this string actor, string to)
        {
            return new DialogLine
            {
                ActorName = actor,
                TurnTo = to
            };
        }

        /// <summary>
        /// Adds a dialog speech line entry to the scenario.
        /// </summary>
        public static DialogLine Says(this string actor, string line, string term, float seconds = 1.5f,
            bool waitToEnd = true, SoundType sound = SoundType.Default)
        {
            // Plain lines default to white text; the colored overload below does the actual
            // building.
            return Says(actor, line, term, Color.white, seconds, waitToEnd, sound);
        }

        /// <summary>
        /// Adds a dialog speech line entry to the scenario.
        /// </summary>
        public static DialogLine Says(this string actor, string line, string term, Color color, float seconds = 1.5f,
            bool waitToEnd = true, SoundType sound = SoundType.Default)
        {
            return new DialogLine
            {
                ActorName = actor,
                Speech = new Speech(line, term, seconds, color, waitToEnd, sound)
            };
        }

        /// <summary>
        /// Adds a dialog speech line with custom parameter entry to the scenario.
        /// </summary>
        public static DialogLine Says(this string actor, string line, string term, object param, Color color, float seconds = 1.5f,
            bool waitToEnd = true, SoundType sound = SoundType.Default)
        {
            return new DialogLine
            {
                ActorName = actor,
                Speech = new Speech(line, term, seconds, color, waitToEnd, sound, param)
            };
        }

        /// <summary>
        /// Adds a shout dialog speech line entry (with a bigger bubble) to the scenario.
        /// </summary>
        public static DialogLine Shouts(this string actor, string line, string term, float seconds = 1.5f,
            bool waitToEnd = true, SoundType sound = SoundType.Default)
        {
            // Shouts default to white, the same as Says.
            return Shouts(actor, line, term, Color.white, seconds, waitToEnd, sound);
        }

        /// <summary>
        /// Adds a shout dialog speech line entry (with a bigger bubble) to the scenario.
        /// </summary>
        public static DialogLine Shouts(this string actor, string line, string term, Color color, float seconds = 1.5f,
            bool waitToEnd = true, SoundType sound = SoundType.Default)
        {
            return new DialogLine
            {
                ActorName = actor,
                Speech = new Speech(line, term, seconds, color, waitToEnd, sound)
                {
                    IsShouting = true
                }
            };
        }

        /// <summary>
        /// Adds a dialog player line entry to the scenario and ends the dude's speech.
        /// </summary>
        public static DialogLine SaysOneOf(this string actor, params PlayerLine[] playerLines)
        {
            // No ActorName is set, so the actor argument has no effect on this line.
            return new DialogLine
            {
                PlayerLines = () => playerLines
            };
        }

        /// <summary>
        /// Adds a dialog player line entry to the scenario and ends the dude's speech.
        /// </summary>
        public static DialogLine SaysOneOf(this string actor, Func<PlayerLine[]> getPlayerLines)
        {
            return new DialogLine
            {
                InsertLines = () => new[] { SaysOneOf(actor, getPlayerLines()) }
            };
        }

        /// <summary>
        /// Adds a dialog player line entry to the scenario and ends the dude's speech.
        /// </summary>
        public static DialogLine SaysOneOfWithLoop(this string actor, int loopMarker, Func<PlayerLine[]> getPlayerLines)
        {
            return new DialogLine
            {
                LoopMarker = loopMarker,
                InsertLines = () => new[] { SaysOneOf(actor, getPlayerLines()) }
            };
        }

        /// <summary>
        /// Adds an animation entry to the scenario.
        /// </summary>
        public static DialogLine Animates(this string actor, int animationIndex, bool waitToEnd = true)
        {
            return new DialogLine
            {
                ActorName = actor,
                Animation = new DialogAnimation(animationIndex, waitToEnd)
            };
        }
        
        /// <summary>
        /// Adds an entry to the scenario to enter an animation state.
        /// </summary>
        public static DialogLine EntersAnimationState(this string actor, int index)
        {
            return new DialogLine
            {
                ActorName = actor,
                DialogAnimationState = new DialogAnimationState(index)
            };
        }
        
        /// <summary>
        /// Adds an entry to the scenario to exit an animation state.
        /// </summary>
        public static DialogLine ExitsAnimationState(this string actor, int index = -1)
        {
            return new DialogLine
            {
                ActorName = actor,
                DialogAnimationState = new DialogAnimationState(index, false)
            };
        }
        
        /// <summary>
        /// Adds a sprite animation entry to the scenario.
        /// </summary>
        public static DialogLine AnimatesSprites(this string actor, int animationIndex, bool waitToEnd = true)
        {
            return new DialogLine
            {
                ActorName = actor,
                SpriteAnimation = new DialogAnimation(animationIndex, waitToEnd)
            };
        }
        
        /// <summary>
        /// Adds a sprite animation stop entry to the scenario.
        /// </summary>
        public static DialogLine StopsAnimating(this string actor, int animationIndex, bool waitToEnd = true)
        {
            return new DialogLine
            {
                ActorName = actor,
                StopAnimation = new DialogAnimation(animationIndex, waitToEnd)
            };
        }

        /// <summary>
        /// Adds a move command entry to the scenario.
        /// </summary>
        public static DialogLine Moves(this string actor, Vector3 to, float time, float pauseBefore, LeanTweenType ease = LeanTweenType.linear,
            bool waitToEnd = true)
        {
            return new DialogLine
            {
                ActorName = actor,
                Movement = new DialogMovement(to, time, pauseBefore, ease, waitToEnd)
            };
        }

        /// <summary>
        /// Adds a "become hostile" entry to the scenario.
        /// </summary>
        public static DialogLine BecomesHostile(this string actor, bool activateAfterDefeated = false)
        {
            return new DialogLine
            {
                ActorName = actor,
                BecomeHostile = new BecomeHostile
                {
                    ActivateAfterDefeated = activateAfterDefeated
                }
            };
        }
        
        /// <summary>
        /// Adds a dies entry to the scenario.
        /// </summary>
        public static DialogLine Dies(this string actor, bool blowsUp = false)
        {
            return new DialogLine
            {
                ActorName = actor,
                Die = new ActorDies
                {
                    BlowsUp = blowsUp
                }
            };
        }

        /// <summary>
        /// Adds a "drop items" entry to the scenario.
        /// </summary>
        public static DialogLine Drops(this string actor, params ItemPrototypeId[] itemPrototypes)
        {
            return new DialogLine
            {
                ActorName = actor,
                Drop = itemPrototypes.ToList()
            };
        }

        /// <summary>
        /// Adds a "drop gold" entry to the scenario.
        /// </summary>
        public static DialogLine DropsGold(this string actor, int gold)
        {
            return new DialogLine
            {
                ActorName = actor,
                DropGold = gold
            };
        }

        /// <summary>
        /// Gives gold to the players purse
        /// </summary>
        public static DialogLine GivesGold(this string actor, int gold)
        {
            return new DialogLine
            {
                ActorName = actor,
                GivenGold = gold
            };
        }

        /// <summary>
        /// Adds a "give items to player" entry to the scenario.
        /// </summary>
        public static DialogLine Gives(this string actor, params ItemPrototypeId[] itemPrototypes)
        {
            // No ActorName is set, so the actor argument has no effect here; only the items and
            // their target are recorded.
            return new DialogLine
            {
                ItemsGivenToPlayer = new ItemsGivenToPlayer
                {
                    Items = itemPrototypes.ToList()
                }
            };
        }

        /// <summary>
        /// Adds a "give items to player" entry to the scenario.
        /// </summary>
        public static DialogLine GivesToQuickBar(this string actor, params ItemPrototypeId[] itemPrototypes)
        {
            return new DialogLine
            {
                ItemsGivenToPlayer = new ItemsGivenToPlayer
                {
                    Items = itemPrototypes.ToList(),
                    ToQuickBar = true
                }
            };
        }

        /// <summary>
        /// Adds a "take items away from player" entry to the scenario.
        /// </summary>
        public static DialogLine LosesItem(this string actor, params ItemPrototypeId[] itemPrototypes)
        {
            // Like Gives, this ignores the actor argument and records only the item list.
            return new DialogLine
            {
                ItemsTakenFromPlayer = itemPrototypes.ToList()
            };
        }

        /// <summary>
        /// Adds a "gives items to player and equip the first weapon in it" entry to the scenario.
        /// </summary>
        public static DialogLine ReceivesAndEquips(this string actor, params ItemPrototypeId[] itemPrototypes)
        {
            // The actor argument is not stored, so only the item list reaches the line.
            return new DialogLine
            {
                ItemsToEquip = itemPrototypes.ToList()
            };
        }
        
        /// <summary>
        /// Adds a "morph in another monster type" entry to the scenario.
        /// </summary>
        public static DialogLine MorphsIn(this string actor, MonsterTypeId monsterTypeId)
        {
            return new DialogLine
            {
                ActorName = actor,
                MorphInMonsterTypeId = monsterTypeId
            };
        }
        
        /// <summary>
        /// Adds a "set monster stats" entry to the scenario.
        /// </summary>
        public static DialogLine SetStats(this string actor, float hp, float stamina)
        {
            return new DialogLine
            {
                ActorName = actor,
                MonsterStatChange = new MonsterStatChange(hp, stamina)
            };
        }

        /// <summary>
        /// Adds a "set stamina" entry to the scenario.
        /// </summary>
        public static DialogLine SetStamina(this string actor, float stamina)
        {
            return new DialogLine
            {
                ActorName = actor,
                MonsterStatChange = MonsterStatChange.StaminaChange(stamina)
            };
        }

        /// <summary>
        /// Adds a "set HP" entry to the scenario.
        /// </summary>
        public static DialogLine SetHp(this string actor, float hp)
        {
            return new DialogLine
            {
                ActorName = actor,
                MonsterStatChange = MonsterStatChange.HpChange(hp)
            };
        }

        /// <summary>
        /// Adds a "set visible" entry to the scenario.
        /// </summary>
        public static DialogLine Appears(this string actor, bool fades = false)
        {
            return new DialogLine
            {
                ActorName = actor,
                VisibleOnStage = new VisibleOnStage(true, fades)
            };
        }

        /// <summary>
        /// Adds a "set invisible" entry to the scenario.
        /// </summary>
        public static DialogLine Disappears(this string actor, bool fades = false)
        {
            return new DialogLine
            {
                ActorName = actor,
                VisibleOnStage = new VisibleOnStage(false, fades)
            };
        }

        /// <summary>
        /// Gets camera focus on an actor.
        /// </summary>
        public static DialogLine GetsCameraFocus(this string actor)
        {
            return new DialogLine
            {
                ActorName = actor,
                CameraFocusOnActor = true
            };
        }

        /// <summary>
        /// Gets camera focus on an actor.
        /// </summary>
        public static DialogLine GetsCameraFocusWithY(this string actor)
        {
            return new DialogLine
            {
                ActorName = actor,
                CameraFocusOnActor = false
            };
        }
        
        /// <summary>
        /// Throws a projectile at the player.
        /// </summary>
        public static DialogLine ThrowsProjectile(this string actor, int? abilityIndex = null)
        {
            return new DialogLine
            {
                ActorName = actor,
                ThrowsProjectile = true,
                ThrowsProjectileAbility = abilityIndex
            };
        }

        /// <summary>
        /// Opens a door.
        /// </summary>
        public static DialogLine Opens(this string doorActor)
        {
            return new DialogLine
            {
                ActorName = doorActor,
                SetDoorOpen = true
            };
        }

        /// <summary>
        /// Locks a door.
        /// </summary>
        public static DialogLine Locks(this string doorActor, ItemPrototypeId with)
        {
            return new DialogLine
            {
                ActorName = doorActor,
                SetDoorLocked = with
            };
        }

        /// <summary>
        /// Makes the door traverse the hero.
        /// </summary>
        public static DialogLine TraversesHero(this string doorActor)
        {
            return new DialogLine
            {
                ActorName = doorActor,
                TraversesHero = true
            };
        }

        /// <summary>
        /// Affects the hero with a status effect, i.e. "Intimidated".
        /// </summary>
        public static DialogLine AffectedBy(this string actor, EffectTypeId effectTypeId, float withValue)
        {
            return new DialogLine
            {
                ActorName = actor,
                Effect = new DialogEffect(effectTypeId)
                {
                    EffectValue = withValue
                }
            };
        }

        /// <summary>
        /// Affects the hero with a status effect, i.e. "Intimidated".
        /// </summary>
        public static DialogLine AffectedBy(this string actor, EffectTypeId effectTypeId)
        {
            return new DialogLine
            {
                ActorName = actor,
                Effect = new DialogEffect(effectTypeId)
            };
        }

        /// <summary>
        /// Deactivates an actor permanently.
        /// Used for making parts of background into permanently non-interactive.
        /// </summary>
        public static DialogLine DeactivatesPermanently(this string actor)
        {
            return new DialogLine
            {
                ActorName = actor,
                SetActive = false
            };
        }
        
        /// <summary>
        /// Reactivates an actor.
        /// </summary>
        public static DialogLine Activates(this string actor)
        {
            return new DialogLine
            {
                ActorName = actor,
                SetActive = true
            };
        }
        
        /// <summary>
        /// Executes a callback on an actor.
        /// </summary>
        public static DialogLine Executes(this string actor, Action<DialogActorController> action)
        {
            return new DialogLine
            {
                ActorName = actor,
                ExecuteOnActor = action
            };
        }

        /// <summary>
        /// Deactivates a behaviour (module) on an actor.
        /// V important: only works on a module Monobehaviour (i.e. ignores IBehaviours).
        /// </summary>
        public static DialogLine DeactivatesBehaviour<T>(this string actor) where T : BehaviourModule
        {
            return new DialogLine
            {
                ActorName = actor,
                SetBehaviourActive = new SetBehaviourActive(typeof(T), false)
            };
        }
        
        /// <summary>
        /// Activates a behaviour (module) on an actor.
        /// V important: only works on a module Monobehaviour (i.e. ignores IBehaviours).
        /// </summary>
        public static DialogLine ActivatesBehaviour<T>(this string actor) where T : BehaviourModule
        {
            return new DialogLine
            {
                ActorName = actor,
                SetBehaviourActive = new SetBehaviourActive(typeof(T), true)
            };
        }
        
        /// <summary>
        /// Deactivates a component on an actor.
        /// </summary>
        public static DialogLine DeactivatesComponent<T>(this string actor) where T : MonoBehaviour
        {
            return new DialogLine
            {
                ActorName = actor,
                SetComponentActive = new SetBehaviourActive(typeof(T), false)
            };
        }
        
        /// <summary>
        /// Activates a component on an actor.
        /// </summary>
        public static DialogLine ActivatesComponent<T>(this string actor) where T : MonoBehaviour
        {
            return new DialogLine
            {
                ActorName = actor,
                SetComponentActive = new SetBehaviourActive(typeof(T), true)
            };
        }

        /// <summary>
        /// Alters a SpriteRenderer color alpha (over time) of an actor.
        /// </summary>
        public static DialogLine ChangesOpacity(this string actor, float to, float duration = 0.75f, bool waitToEnd = true)
        {
            return new DialogLine
            {
                ActorName = actor,
                OpacityChange = new OpacityChange
                {
                    To = to,
                    Duration = duration,
                    WaitToEnd = waitToEnd
                }
            };
        }

        /// <summary>
        /// Plays an actor audioclip.
        /// </summary>
        public static DialogLine PlaysAudio(this string actor, string clipName = null, bool? loop = null)
        {
            return new DialogLine
            {
                ActorName = actor,
                ControlAudioArgs = new ControlAudioArgs
                {
                    Command = ControlAudioArgs.CommandType.Play,
                    ClipName = clipName,
                    Loop = loop
                }
            };
        }

        /// <summary>
        /// Stops the audio of the actor.
        /// </summary>
        public static DialogLine StopsAudio(this string actor)
        {
            return new DialogLine
            {
                ActorName = actor,
                ControlAudioArgs = new ControlAudioArgs
                {
                    Command = ControlAudioArgs.CommandType.Stop
                }
            };
        } 
        
        #endregion

        #region Localization helpers
        
        /// <summary>
        /// Marks a text as localized. The helper is missing from the source; the text is returned as it is.
        /// </summary>
        public static string Local(this string text) => text;

        /// <summary>
        /// "Localizes" the text using a localization term.
        /// If there is no term for the text, instead we warn and return the text itself.
        /// </summary>
        public static string LocalizeOrWarnAndUse(this string localizationTerm, string fallbackText)
        {
            // GetTranslation can return null for a missing term; that null is what sends us to the
            // fallback below.
            string term = LocalizationManager.GetTranslation(localizationTerm);
            if (term != null)
                return term;
            Debug.LogWarning($"No localization available for \"{localizationTerm}\".\nUsing fallback text \"{fallbackText}\".");
            // The fallback is returned without being translated, and a warning is logged on every
            // call that misses.
            return fallbackText;
        }
        
        /// <summary>
        /// "Localizes" the text using a localization term.
        /// If there is no term for the text, instead we warn, and the term itself is used.
        /// </summary>
        public static string LocalizeOrWarnAndUseTerm(this string localizationTerm)
        {
            string term = LocalizationManager.GetTranslation(localizationTerm);
            if (term != null)
                return term;
            Debug.LogWarning($"No localization available for \"{localizationTerm}\".\nUsing fallback text \"{localizationTerm}\".");
            // With no translation, the raw term key itself is what gets shown.
            return localizationTerm;
        }
        
        #endregion

        private static void InitLines(StageDialogScenario scenario)
        {
            // Replaces the list when it is null or empty, so Add below never hits a null list; an
            // empty list is swapped for a fresh one, which drops nothing but does not keep the old
            // instance.
            if (scenario.Lines.IsNullOrEmpty())
                scenario.Lines = new List<DialogLine>();
        }
    }
}
