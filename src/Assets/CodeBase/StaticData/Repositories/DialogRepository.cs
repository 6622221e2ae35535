/*
 * Holds every stage dialog scenario by id and provides the static helpers that scenario scripts
 * use to build their DialogLine sequences. Building a repository runs AddStageDialogs, which hands
 * the instance to each area's scenario class; those classes register their scenarios through
 * AddStageDialogScenario, and callers later read them back with ScenarioBy. Most helpers set one
 * field or an Execute delegate on a new DialogLine, so playback depends on whatever controller
 * reads those fields. PreCondition, Player and Hero are shared static state that conditions and
 * actions read while a dialog runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Data;
using Assets.CodeBase.Data.World;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.Gameplay.PlayerPlots;
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.Dialogs.MidgetCaves;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.StageDialogs;
using Assets.CodeBase.View.PlayerInput.Commands;
using CodeBase.Data.Knowledge;
using CodeBase.Gameplay.Cutscenes;
using CodeBase.Gameplay.Dialogs.StageDialogs;
using CodeBase.Gameplay.Quests;
using CodeBase.Gameplay.Wiki;
using CodeBase.View.Controllers.StageDialogs;
using CodeBase.View.Items;
using CodeBase.View.UI.Cinematics;
using CodeBase.View.UI.Tooltip;
using CodeBase.View.UI.WindowService;
using Gameplay.Dialogs.StageDialogs;
using JetBrains.Annotations;
using StaticData.Dialogs.Backyard;
using StaticData.Dialogs.Greedfort;
using StaticData.Dialogs.MidgetCaves;
using StaticData.Dialogs.UndefeatableChallenge;
using UnityEngine;
using View.Controllers.Imp;
using WorldData = Assets.CodeBase.Data.World.WorldData;
using CodeBase.StaticData.Dialogs.Raid;
using CodeBase.StaticData.Dialogs.OldMill;
using CodeBase.StaticData.Dialogs;
using CodeBase.StaticData.Dialogs.FishermenVillage;
using CodeBase.StaticData.Dialogs.PlaceOfOrigin;

namespace Assets.CodeBase.StaticData.Repositories
{
  public class DialogRepository
  {
    /// <summary>
    /// Created by its field initializer before the constructor body runs, so the AddTo calls in
    /// AddStageDialogs find it ready to fill.
    /// </summary>
    public GabbyDictionary<DialogScenarioId, StageDialogScenario> ScenarioById = new GabbyDictionary<DialogScenarioId, StageDialogScenario>();

    public DialogRepository() => AddStageDialogs();

    /// <summary>
    /// Plain actor-name strings; ImpAgrees and the other imp helpers call extension methods
    /// directly on the imp string.
    /// </summary>
    public const string player = "player";
    public const string imp = "imp";

    #region Pre Conditions

    /// <summary>
    /// Public, static and writable, so replacing it changes how every Condition call wraps its
    /// delegate from then on.
    /// </summary>
    public static PreCondition PreCondition = new PreCondition();

    #endregion
    
    #region Cutscenes, general actions

    /// <summary>
    /// Each of these expression-bodied properties builds a fresh DialogLine on every read, so
    /// scenarios never share a line instance.
    /// </summary>
    public static DialogLine Blackout => new DialogLine
      { Blackout = new BlackoutStage() };

    public static DialogLine CameraShakes => new DialogLine { CameraShake = true };

    public static DialogLine CameraStopsShaking => new DialogLine { StopConstantCameraShaking = true };
    
    /// <summary>
    /// The second Pause argument is true in every Unskippable and Unscaled helper and false in the
    /// plain ones, which marks that flag as the skip lock; durations run 0.5 s short, 2 s normal, 3
    /// s awkward.
    /// </summary>
    public static DialogLine SilenceFor(float seconds) => new DialogLine { Pause = new Pause(seconds, false) };

    public static DialogLine UnskippableSilenceFor(float seconds) => new DialogLine { Pause = new Pause(seconds, true) };
    
    /// <summary>
    /// Unskippable like UnskippableSilenceFor, and also flagged to ignore dialog speed.
    /// </summary>
    public static DialogLine UnscaledSilenceFor(float seconds) => new DialogLine { Pause = new Pause(seconds, true) { IgnoresDialogSpeed = true } };

    public static DialogLine BlackoutFor(float seconds) => new DialogLine
      { Blackout = new BlackoutStage(seconds) };

    public static DialogLine CameraStartsConstantShaking(ConstantShakingPreset preset) =>
      new DialogLine { StartConstantCameraShaking = preset };

    public static DialogLine ShortSilence => new DialogLine
      { Pause = new Pause(0.5f, false) };

    public static DialogLine UnskippableShortSilence => new DialogLine
      { Pause = new Pause(0.5f, true) };
    
    public static DialogLine Silence => new DialogLine
      { Pause = new Pause(2f, false) };

    public static DialogLine UnskippableSilence => new DialogLine
      { Pause = new Pause(2f, true) };

    public static DialogLine UnscaledShortSilence => new DialogLine
      { Pause = new Pause(0.5f, true) { IgnoresDialogSpeed = true } };

    public static DialogLine RestoreCamera => new DialogLine
      { RestoreCameraOnPlayer = true };

    public static DialogLine AwkwardSilence => new DialogLine
      { Pause = new Pause(3f, false) };

    public static DialogLine ForceEnd => new DialogLine { ForceEnd = true };

    public static DialogLine HeroHides => new DialogLine { HeroVisible = false };

    public static DialogLine HeroAppears => new DialogLine { HeroVisible = true };

    public static DialogLine HUDHides => new DialogLine { HudVisible = false };

    public static DialogLine HUDAppears => new DialogLine { HudVisible = true };

    public static DialogLine DeactivateDialogEnterZone => new DialogLine
      { DeactivateDialogEnterZone = true };

    public static DialogLine DeactivateDialogEnterActor => new DialogLine
      { ActorName = "dialogZone", SetActive = false };

    public static DialogLine ViewFromAdditionalCamera => new DialogLine
      { SwitchToAdditionalCamera = true };

    public static DialogLine ViewFromMainCamera => new DialogLine
      { SwitchToAdditionalCamera = false };
    
    public static DialogLine BattleEnds => new DialogLine
      { ForceEndBattle = true };
    
    public static DialogLine ProgressSaves => new DialogLine
      { ProgressSaves = true };

    public static DialogLine ProgressSavesWithoutPosition => new DialogLine
      { ProgressSavesWithoutPosition = true };

    public static DialogLine StartTrade => new DialogLine
      { Trade = true };

    public static DialogLine StartGoldUpgrade => new DialogLine
      { FillingGold = true };
    
    public static DialogLine MadeAllGearGolden => new DialogLine
      { AllGearGolden = true };
    
    /// <summary>
    /// Clears the dialogue lock and re-enables all hero inputs when the line executes; it is the
    /// counterpart of BlockHeroMovement.
    /// </summary>
    public static DialogLine ReleaseHeroMovement => new DialogLine { Execute = _ =>
    {
      Hero.MovementLockedByDialogue = false;
      Hero.Inputs.Enable();
    } };

    /// <summary>
    /// Disables only movement input, unlike the full Enable in ReleaseHeroMovement, and records the
    /// lock on Hero.
    /// </summary>
    public static DialogLine BlockHeroMovement => new DialogLine { Execute = _ =>
    {
      Hero.MovementLockedByDialogue = true;
      Hero.Inputs.DisableMovement();
    } };

    #endregion

    /// <summary>
    /// Named boolean constants for call sites, with FromPlayer false and ToPlayer true.
    /// </summary>
    public static bool FromPlayer => false;
    public static bool ToPlayer => true ;

    
    #region Roles
    
    /// <summary>
    /// Reads Player.Get on every access instead of caching it, so it always returns whatever
    /// Player.Get currently yields.
    /// </summary>
    public static Player Player => Player.Get;
    
    public static Choices PlayerChoices => Player.Knowledge.Choices;

    #endregion
    
    #region NPC actions

    /// <summary>
    /// Each imp helper passes the ImpAnimation value as an int; waitFor defaults to true.
    /// </summary>
    public static DialogLine ImpAgrees(bool waitFor = true) =>
      imp.Animates(ImpAnimation.Agree.ToInt(), waitFor);
    public static DialogLine ImpDisagrees(bool waitFor = true) =>
      imp.Animates(ImpAnimation.Disagree.ToInt(), waitFor);
    public static DialogLine ImpSquints(bool waitFor = true) =>
      imp.Animates(ImpAnimation.Confused.ToInt(), waitFor);
    public static DialogLine ImpHandshakes(bool waitFor = true) =>
      imp.Animates(ImpAnimation.Handshake.ToInt(), waitFor);
    public static DialogLine ImpInteracts(bool waitFor = true) =>
      imp.Animates(ImpAnimation.Interact.ToInt(), waitFor);
    public static DialogLine ImpOu(bool waitFor = true) =>
      imp.Animates(ImpAnimation.Ou.ToInt(), waitFor);
    public static DialogLine ImpTakes(bool waitFor = true) =>
      imp.Animates(ImpAnimation.Take.ToInt(), waitFor);
    public static DialogLine ImpSnapsFingers(bool waitFor = true) =>
      imp.Animates(ImpAnimation.FastCast.ToInt(), waitFor);
    public static DialogLine ImpGrowsUp(bool waitFor = true) =>
      imp.Animates(ImpAnimation.GrowUp.ToInt(), waitFor);
    /// <summary>
    /// Fades the imp towards the target opacity over 0.75 s unless another duration is given.
    /// </summary>
    public static DialogLine ImpChangesOpacity(float to, float duration = 0.75f, bool waitFor = true) =>
      imp.ChangesOpacity(to, duration, waitFor);

    public static DialogLine HeroMovesForwardFor(float seconds) =>
      new DialogLine { HeroMoves = new HeroMoves(MoveDirection.Forward, seconds) };

    public static DialogLine HeroMovesBackFor(float seconds) =>
      new DialogLine { HeroMoves = new HeroMoves(MoveDirection.Back, seconds) };

    public static DialogLine AddDazeToAdditionalCamera(float seconds) =>
      new DialogLine { Daze = Daze.DazeOn(seconds, toAdditionalCamera: true) };
    
    public static DialogLine RemoveDazeFromAdditionalCamera() =>
      new DialogLine { Daze = Daze.DazeOff(fromAdditionalCamera: true) };

    public static DialogLine HeroMovesTo(int unitBasedPosition, bool waitToEnd = true) =>
      new DialogLine { HeroMovesToPosition = unitBasedPosition };


    #endregion
    
    #region Advanced stuff

    /// <summary>
    /// Escape hatch: the action runs against the StageDialogController that plays the line.
    /// </summary>
    public static DialogLine Execute(Action<StageDialogController> action) => new DialogLine
      { Execute = action };

    public static DialogLine HardRestart() => new DialogLine
      { Restart = true };

    /// <summary>
    /// Speech is built with the fixed arguments 1.5f, white, true and the default sound type; only
    /// the actor, text and term vary per call.
    /// </summary>
    public static DialogLine TutorialText(string actorName, string text, string term) =>
      new DialogLine
      {
        ActorName = actorName,
        Speech = new Speech(text, term, 1.5f, Color.white, true, Speech.SoundType.Default)
      };

    public static DialogLine SetQuestStep(QuestId questId, QuestStepId questStepId)
    {
      return new DialogLine()
      {
        QuestUpdate = new QuestUpdate()
          { QuestId = questId, QuestStepId = questStepId }
      };
    }
    
    public static DialogLine SetQuestComplete(QuestId questId)
    {
      return new DialogLine()
      {
        QuestUpdate = new QuestUpdate()
          { QuestId = questId, Completed = true }
      };
    }
    
    /// <summary>
    /// Differs from SetQuestStep and SetQuestComplete only by leaving QuestStepId and Completed at
    /// their defaults, so the QuestUpdate carries just the quest id.
    /// </summary>
    public static DialogLine SetQuestDecline(QuestId questId)
    {
      return new DialogLine()
      {
        QuestUpdate = new QuestUpdate()
          { QuestId = questId}
      };
    }

    /// <summary>
    /// The params array is copied into a list; calling it with no ids gives an empty RemovedItems
    /// list.
    /// </summary>
    public static DialogLine ItemsRemoved(params ItemPrototypeId[] itemPrototypes) => 
      new DialogLine { RemovedItems = itemPrototypes.ToList()};

    #endregion

    #region Level progress

    /// <summary>
    /// When executed, this line overwrites the saved world position and last respawn point in the
    /// controller's progress data, placing the hero on level OldMill at (1, 56.6, -1) with a
    /// respawn id carrying the same level prefix.
    /// </summary>
    public static DialogLine ProgressOverridesAtOldMillStart => new DialogLine
    {
      Execute = d =>
      {
        WorldData worldState = d.ProgressData.World;
        worldState.PositionOnLevel = new PositionOnLevel(level: "OldMill", position: new Vector3Data(1f, 56.6f, -1f));
        worldState.LastRespawnPointId = "OldMill_d1406d95-01a4-4369-9bb9-fea3ea9b0f55";
      }
    };
    
    /// <summary>
    /// Same pattern as the OldMill override, for level challenge at (-10.32, 13.3, -1).
    /// </summary>
    public static DialogLine ProgressOverridesAtChallengeStart => new DialogLine
    {
      Execute = d =>
      {
        WorldData worldState = d.ProgressData.World;
        worldState.PositionOnLevel = new PositionOnLevel(level: "challenge", position: new Vector3Data(-10.32f, 13.3f, -1f));
        worldState.LastRespawnPointId = "challenge_5a16bfa7-4105-4e95-bea2-09cad7389411";
      }
    };

    #endregion

    /// <summary>
    /// Called once from the constructor; each area class receives this repository to register its
    /// scenarios.
    /// </summary>
    private void AddStageDialogs()
    {
      Traitors.AddTo(this);
      LabPuzzle.AddTo(this);
      OverchargedBerserks.AddTo(this);
      MachineArrangement.AddTo(this);
      MidgetTamer.AddTo(this);
      MidgetCavesMisc.AddTo(this);
      DummyCombatTutorial.AddTo(this);
      Town.AddTo(this);
      Circus.AddTo(this);
      Backyard.AddTo(this);
      DemoOutro.AddTo(this);
      UndefeatableChallenge.AddTo(this);
      TraderChallenge.AddTo(this);
      Raid.AddTo(this);
      TheOldMill.AddTo(this);
      FishermenVillage.AddTo(this);
      OldSailorsQuest.AddTo(this);
      PlaceOfOrigin.AddTo(this);
    }
    
    /// <summary>
    /// Sets MoveToMarker so the controller can jump to the marked line, as in a loop.
    /// </summary>
    public static DialogLine MoveTo(int loopMarker) => new DialogLine { MoveToMarker = loopMarker };

    /// <summary>
    /// The update delegate is stored, not run here; it receives a KnowledgeWrapper when the line is
    /// processed.
    /// </summary>
    public static DialogLine Knowledge(Action<KnowledgeWrapper> update) => new DialogLine
    {
      UpdateKnowledge = update 
    };

    public static DialogLine Wiki(WikiId wikiId) => new DialogLine { WikiId = wikiId };
    /// <summary>
    /// ToList copies the array and throws ArgumentNullException if wikiIds is null.
    /// </summary>
    public static DialogLine Wiki(WikiId[] wikiIds) => new DialogLine { WikiIds = wikiIds.ToList()};

    public static DialogLine OpenWindow(WindowTypeId windowId) => new DialogLine { WindowId = windowId };

    public static DialogLine OpenWikiOnPage(WikiId wikiPageIdToOpen) => new DialogLine
      { WikiPageIdToOpen = wikiPageIdToOpen };

    public static DialogLine Cinematic(CinematicId cinematicId) => new DialogLine { CinematicId = cinematicId };

    /// <summary>
    /// The annotation tells JetBrains analysers that a non-null condition gives a non-null result;
    /// the base PreCondition.Check keeps this by returning its input.
    /// </summary>
    [ContractAnnotation("condition: notnull => notnull")]
    public static Func<bool> Condition(Func<bool> condition) => 
      PreCondition.Check(condition);

    /// <summary>
    /// Evaluates conditions in order and stops at the first false; with no arguments All returns
    /// true, so If() is true.
    /// </summary>
    public static bool If(params Func<bool>[] conditions) =>
      conditions.All(condition => condition());

    /// <summary>
    /// Keeps the delegate so the lines are produced only when the controller calls it, not when the
    /// scenario is defined.
    /// </summary>
    public static DialogLine Insert(Func<IEnumerable<DialogLine>> getLines) => new DialogLine
      { InsertLines = getLines };

    // The content of the pieces below is missing from the source; they are blank placeholders.
    public static DialogLine LocEmpty => Insert(() => null);
    public static DialogLine SetsChesterState(LuckyDropChestGroupId group) => Insert(() => null);
    public static IEnumerable<DialogLine> PODialog_FirstPuzzlePreMismatch() => new DialogLine[0];
    public static IEnumerable<DialogLine> PODialog_SecondPuzzlePreMismatch() => new DialogLine[0];

    /// <summary>
    /// Wraps the lines into a scenario under the given id; the params array is copied, so an empty
    /// call yields a scenario with no lines. Storing uses the dictionary indexer rather than an Add
    /// call.
    /// </summary>
    public void AddStageDialogScenario(DialogScenarioId id, params DialogLine[] lines)
    {
      StageDialogScenario scenario = new StageDialogScenario()
      {
        Id = id,
        Lines = lines.ToList()
      };
      
      ScenarioById[id] = scenario;
    }

    /// <summary>
    /// Looks the scenario up by id through the same GabbyDictionary indexer used for registration.
    /// </summary>
    public StageDialogScenario ScenarioBy(DialogScenarioId scenarioId) =>
      ScenarioById[scenarioId];
    
    /// <summary>
    /// Checked against the current Player's inventory each time it is called.
    /// </summary>
    public static bool PlayerHas(ItemPrototypeId item) => 
      Player.Inventory.Contains(item);
  }

  /// <summary>
  /// Base behaviour passes the condition through unchanged; Check is virtual so a subclass assigned
  /// to DialogRepository.PreCondition can wrap conditions.
  /// </summary>
  public class PreCondition
  {
    public virtual Func<bool> Check(Func<bool> condition) => condition;
  }
}
