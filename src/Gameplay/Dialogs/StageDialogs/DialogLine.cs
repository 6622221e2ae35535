/*
 * A DialogLine describes one step of a stage dialog as a set of optional fields: nullable values,
 * references and delegates that stay null when the step does not use them. Scene-wide actions such
 * as camera, saving, windows, items and quests sit beside actor actions such as speech, animation,
 * movement and doors. ToString turns whichever parts are set into readable text through chained
 * As, Otherwise and Append extension calls, each pairing a text factory with the field it
 * describes. PlayerLinesString supplies the text for player-choice lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.StageDialogs;
using CodeBase.Gameplay.Dialogs.StageDialogs;
using CodeBase.Gameplay.Quests;
using CodeBase.Gameplay.Wiki;
using CodeBase.View.UI.Cinematics;
using CodeBase.View.UI.WindowService;
using CodeBase.Gameplay.LevelManagement;
using Mechanics;
using Zenject;
namespace Gameplay.Dialogs.StageDialogs
{
    public class DialogLine
    {
        /// <summary>
        /// Used as the prefix of the actor part of ToString; a null name still yields just the
        /// colon, since null + ":" is ":".
        /// </summary>
        public string ActorName;
        public Speech Speech;
        public DialogAnimation Animation;
        public DialogAnimation SpriteAnimation;
        public DialogAnimation StopAnimation;
        /// <summary>
        /// IsEnter picks between enters and exits in ToString, and the state's own ToString follows
        /// in brackets.
        /// </summary>
        public DialogAnimationState DialogAnimationState;
        public BlackoutStage Blackout;
        public Pause Pause;
        /// <summary>
        /// The bool? fields keep null apart from false; for HeroVisible, HudVisible, TurnToPlayer,
        /// SetDoorOpen and SetActive, ToString words true and false as opposite actions, so false
        /// is a real setting.
        /// </summary>
        public bool? CameraShake;
        public ConstantShakingPreset? StartConstantCameraShaking;
        public bool? StopConstantCameraShaking;
        public bool? TurnToPlayer;
        public BecomeHostile BecomeHostile;
        public ActorDies Die;
        public VisibleOnStage VisibleOnStage;
        public bool? CameraFocusOnActor;
        public bool? RestoreCameraOnPlayer;
        public bool? ThrowsProjectile;
        public int? ThrowsProjectileAbility;
        /// <summary>
        /// Drop lists item prototype ids, printed joined by a comma and a space; DropGold and
        /// GivenGold are separate amounts.
        /// </summary>
        public List<ItemPrototypeId> Drop;
        public int? DropGold;
        public int? GivenGold;
        /// <summary>
        /// These are delegates, so the player lines and inserted lines are produced each time they
        /// are invoked, not fixed when the DialogLine is built.
        /// </summary>
        public Func<IEnumerable<PlayerLine>> PlayerLines;
        public Func<IEnumerable<DialogLine>> InsertLines;
        public Action<KnowledgeWrapper> UpdateKnowledge;
        public string TurnTo;
        public bool? ForceEnd;
        public bool? HeroVisible;
        public bool? HudVisible;
        public bool? SwitchToAdditionalCamera;
        public Daze Daze;
        /// <summary>
        /// LoopMarker and MoveToMarker appear in text only within PlayerLinesString.
        /// </summary>
        public int? LoopMarker;
        public int? MoveToMarker;
        public int? HeroMovesToPosition;
        public MonsterTypeId? MorphInMonsterTypeId;
        public ItemsGivenToPlayer ItemsGivenToPlayer;
        public List<ItemPrototypeId> ItemsTakenFromPlayer;
        public List<ItemPrototypeId> RemovedItems;
        public List<ItemPrototypeId> ItemsToEquip;
        public DialogMovement Movement;
        public HeroMoves HeroMoves;
        public bool? SetDoorOpen;
        /// <summary>
        /// Names the item prototype the door locks with, as its ToString text shows.
        /// </summary>
        public ItemPrototypeId? SetDoorLocked;
        public bool? TraversesHero;
        public DialogEffect Effect;
        public bool? SetActive;
        public OpacityChange OpacityChange;
        public bool? DeactivateDialogEnterZone;
        public SetBehaviourActive SetBehaviourActive;
        /// <summary>
        /// Reuses the SetBehaviourActive type; ToString prints the Type's Name after activates or
        /// deactivates.
        /// </summary>
        public SetBehaviourActive SetComponentActive;
        public bool? ForceEndBattle;
        public bool? ProgressSaves;
        public bool? ProgressSavesWithoutPosition;
        /// <summary>
        /// Execute receives the StageDialogController, and ExecuteOnActor receives the
        /// DialogActorController.
        /// </summary>
        public Action<StageDialogController> Execute;
        public Action<DialogActorController> ExecuteOnActor;
        public bool? Trade;
        public MonsterStatChange MonsterStatChange;
        public ControlAudioArgs ControlAudioArgs;
        public QuestUpdate QuestUpdate;
        /// <summary>
        /// WikiId and WikiIds let a line name either one wiki entry or a list of them.
        /// </summary>
        public WikiId? WikiId;
        public List<WikiId> WikiIds;
        public CinematicId? CinematicId;
        public WindowTypeId? WindowId;
        public bool? FillingGold;
        public bool? AllGearGolden;
        public WikiId? WikiPageIdToOpen;
        public bool? Restart;

        /// <summary>
        /// Scene-wide entries come first in an As chain that ends with the player-lines entry, and
        /// the argument to Otherwise starts from ActorName plus a colon and appends actor actions.
        /// That argument is a plain expression, so it is built on every call. Each text is a lambda
        /// whose .Value reads, which would throw on a null field, run only when the helper invokes
        /// it. For example, HeroMoves with Duration 2 prints its direction name in lower case and
        /// then "for 2.0". A quest at the Completed step prints Completed, and other steps print
        /// their ToString.
        /// </summary>
        public override string ToString() => 
            StaticCleaners.As(() => "restore camera on player", RestoreCameraOnPlayer)
                .As(() => "camera shake", CameraShake)
                .As(() => $"start constant camera shaking with {StartConstantCameraShaking.Value}", StartConstantCameraShaking)
                .As(() => "stop constant camera shaking", StopConstantCameraShaking)
                .As(() => $"hero moves to position {HeroMovesToPosition.Value}", HeroMovesToPosition)
                .As(() => $"blackout for {Blackout.Duration}", Blackout)
                .As(() => "switch to additional cam", SwitchToAdditionalCamera)
                .As(() => "force end scenario", ForceEnd)
                .As(() => "insert lines", InsertLines)
                .As(() => "knowledge update", UpdateKnowledge)
                .As(() => "wiki update", WikiId)
                .As(() => "wiki updates", WikiIds)
                .As(() => "open window", WindowId)
                .As(() => $"open wiki on page {WikiPageIdToOpen}", WikiPageIdToOpen)
                .As(() => "show cinematic", CinematicId)
                .As(() =>  $"hero moves {HeroMoves.MoveDirection.ToString().ToLower()} for {HeroMoves.Duration:0.0}", HeroMoves)
                .As(() =>  $"hero {(HeroVisible.Value? "becomes visible" : "hides")}", HeroVisible)
                .As(() =>  $"HUD {(HudVisible.Value? "becomes visible" : "hides")}", HudVisible)
                .As(() => $"items given: {string.Join(",", ItemsGivenToPlayer)}", ItemsGivenToPlayer)
                .As(() => $"items taken: {string.Join(",", ItemsTakenFromPlayer)}", ItemsTakenFromPlayer)
                .As(() => $"items removed: {string.Join(",", RemovedItems)}", RemovedItems)
                .As(() => $"equipping: {string.Join(",", ItemsToEquip)}", ItemsToEquip)
                .As(() => "dialog zone deactivated", DeactivateDialogEnterZone)
                .As(() => "battle ends", ForceEndBattle)
                .As(() => "progress saves", ProgressSaves)
                .As(() => "progress saves without position", ProgressSavesWithoutPosition)
                .As(() => "executes something", Execute)
                .As(() => "Trade", Trade)
                .As(() => "Gold upgrade item", FillingGold)
                .As(() => "Made all gear golden", AllGearGolden)
                .As(() => "Restart", Restart)
                .As(
                    () =>
                        $"quest update {QuestUpdate.QuestId} -> {(QuestUpdate.QuestStepId == QuestStepId.Completed ? "Completed" : QuestUpdate.QuestStepId.ToString())}", QuestUpdate
                )
            .As(PlayerLinesString, PlayerLines)

            .Otherwise(
                (ActorName + ":").Append(() => Speech.DesignText, Speech)
                .Append(() => $"animates ({Animation.Index})", Animation)
                .Append(() => $"{(DialogAnimationState.IsEnter ? "enters" : "exits")} dialog state ({DialogAnimationState})", DialogAnimationState)
                .Append(() => $"animates sprites ({SpriteAnimation.Index})", SpriteAnimation)
                .Append(() => $"stops animation ({StopAnimation.Index})", StopAnimation)
                .Append(() => $"turns {(TurnToPlayer.Value ? "to player" : "from player")}", TurnToPlayer)
                .Append(() => "becomes hostile", BecomeHostile)
                .Append(() => "dies", Die)
                .Append(() => $"drops {string.Join(", ", Drop.Select(x => x.ToString()).ToArray())}", Drop)
                .Append(() => $"drops gold {DropGold.Value}", DropGold)
                .Append(() => $"gives gold {GivenGold.Value}", GivenGold)
                .Append(() => $"morph In {MorphInMonsterTypeId.Value}", MorphInMonsterTypeId)
                .Append(() => "gets camera focus", CameraFocusOnActor)
                .Append(() => $"{(this.VisibleOnStage.Visible ? "appears" : "disappears")} on stage", this.VisibleOnStage)
                .Append(() => $"{(SetDoorOpen.Value ? "opens" : "closes")}", SetDoorOpen)
                .Append(() => $"door locks with a {SetDoorLocked.Value}", SetDoorLocked)
                .Append(() => "traverses hero", TraversesHero)
                .Append(() => $"effect {Effect.EffectTypeId}", Effect)
                .Append(() => SetActive.Value ? "activates" : "deactivates permanently", SetActive)
                .Append(() => $"changes opacity to {OpacityChange.To} for {OpacityChange.Duration}", OpacityChange)
                .Append(() => $"pause for {Pause.Length}", Pause)
                .Append(() => $"camera {(Daze.SwitchOn ? "is dazed" : "daze is switched off")}", Daze)
                .Append(() => $"{(SetBehaviourActive.Active ? "activates" : "deactivates")} {SetBehaviourActive.Type.Name}", SetBehaviourActive)
                .Append(() => $"{(SetComponentActive.Active ? "activates" : "deactivates")} {SetComponentActive.Type.Name}", SetComponentActive)
                .Append(() => "Stat Changes ", MonsterStatChange)
                .Append(() => ControlAudioArgs.ToString(), ControlAudioArgs)
                .Append(() => $"moves to {Movement.To} in {Movement.Time} with ease {Movement.Ease} after {Movement.PauseBefore}", Movement));
        
        /// <summary>
        /// Passed as a method group to As, so it too runs only when called. It starts from the
        /// words "player lines" and appends the loop and move markers through the same Append
        /// pairing, each reading .Value only inside its lambda.
        /// </summary>
        private string PlayerLinesString() => 
            "player lines"
                .Append(() => $"loop marker ({LoopMarker.Value})", LoopMarker)
                .Append(() => $"move to ({MoveToMarker.Value})", MoveToMarker);
    }
}
