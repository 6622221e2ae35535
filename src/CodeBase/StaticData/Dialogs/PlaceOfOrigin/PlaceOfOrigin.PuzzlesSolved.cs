/*
 * Two dialog scripts, built as arrays of DialogLine, play after a puzzle at the place of origin is
 * solved: one for the first puzzle solved and one for the second. Each script starts with three
 * Then branches keyed on puzzle state. If both puzzles are solved, a full sequence lights both
 * sides, swaps the per-side head lights for the combined one, opens the door, re-enables four
 * characters' DialogInteractor components, and ends with its own flag, save and ForceEnd.
 * Otherwise, one side's lights and cinematic play. The shared closing lines then restore the
 * camera, play two imp lines, set the method's seen flag and save progress.
 */
using System.Collections.Generic;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.StaticData.Dialogs;
using Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;

namespace CodeBase.StaticData.Dialogs.PlaceOfOrigin
{
  public partial class PlaceOfOrigin
  {
    /// <summary>
    /// Here the sun branch is keyed on FirstPuzzleIsSun and the moon branch on FirstPuzzleIsMoon;
    /// SecondPuzzleSolved swaps these two conditions. Both the combined branch and the closing
    /// lines set FirstPuzzleSolvedSeen before ProgressSaves, so the flag is written ahead of the
    /// save.
    /// </summary>
    public static IEnumerable<DialogLine> FirstPuzzleSolved() =>
      new[]
      {
        ScenarioExtensions.Then(
          If.BothPuzzlesSolved,
          () => new[]
          {
            ScenarioExtensions.Activates("sunSideLight"),
            ScenarioExtensions.Activates("doorSunLit"),
            ScenarioExtensions.Activates("moonSideLight"),
            ScenarioExtensions.Activates("doorMoonLit"),
            ScenarioExtensions.Activates("headAllLit"),
            ScenarioExtensions.DeactivatesPermanently("headSunLit"),
            ScenarioExtensions.DeactivatesPermanently("headMoonLit"),
            ScenarioExtensions.Executes("fullActivateCinematic",
              x =>
              {
                // This plays the combined cinematic. The waits of 3.0 and 3.7 seconds that follow
                // put the door opening 3.0 seconds in and the Stop call 6.7 seconds in, with 2.0
                // more before RestoreCamera, 8.7 seconds in all. Unity's GetComponent returns null
                // when the component is absent, so the object must carry ProCamera2DCinematics or
                // this call fails.
                x.GetComponent<global::Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics>().Play();
              }),
            UnscaledSilenceFor(3.0f),
            ScenarioExtensions.Opens("door"),
            UnscaledSilenceFor(3.7f),
            ScenarioExtensions.Executes("moonSideActivateCinematic",
              x =>
              {
                // Stop is sent to the moonSideActivateCinematic object, the same object that every
                // branch in this file stops, while Play went to fullActivateCinematic.
                x.GetComponent<global::Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics>().Stop();
              }),
            UnscaledSilenceFor(2.0f),
            RestoreCamera,
            ScenarioExtensions.Says("imp",
              "Ready?",
              "ready",
              1.2f,
              true,
              SoundType.Default),
            ShortSilence,
            ScenarioExtensions.Executes("apprentice",
              x =>
              {
                // Setting enabled on these four DialogInteractor components happens only in the
                // both-solved branch, after the imp's "Ready?" line; the single-side path leaves
                // them as they were.
                x.GetComponent<global::Assets.CodeBase.View.Controllers.StageDialogs.DialogInteractor>().enabled = true;
              }),
            ScenarioExtensions.Executes("uncle",
              x =>
              {
                x.GetComponent<global::Assets.CodeBase.View.Controllers.StageDialogs.DialogInteractor>().enabled = true;
              }),
            ScenarioExtensions.Executes("tormentress",
              x =>
              {
                x.GetComponent<global::Assets.CodeBase.View.Controllers.StageDialogs.DialogInteractor>().enabled = true;
              }),
            ScenarioExtensions.Executes("storgz",
              x =>
              {
                x.GetComponent<global::Assets.CodeBase.View.Controllers.StageDialogs.DialogInteractor>().enabled = true;
              }),
            Knowledge(x => x.Dialogs.PlaceOfOrigin.FirstPuzzleSolvedSeen = true),
            ProgressSaves,
            ShortSilence,
            ForceEnd
          }),
        ScenarioExtensions.Then(
          If.FirstPuzzleIsSun,
          () => new[]
          {
            ScenarioExtensions.Activates("sunSideLight"),
            ScenarioExtensions.Activates("headSunLit"),
            ScenarioExtensions.Activates("doorSunLit"),
            ScenarioExtensions.Executes("sunSideActivateCinematic",
              x =>
              {
                // This starts the sun-side cinematic. With the 6.2 and 2.0 second waits, the
                // branch holds 8.2 seconds before the shared RestoreCamera, half a second less
                // than the both-solved branch.
                x.GetComponent<global::Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics>().Play();
              }),
            UnscaledSilenceFor(6.2f),
            ScenarioExtensions.Executes("moonSideActivateCinematic",
              x =>
              {
                // Stop targets the moonSideActivateCinematic object here as well, while the Play
                // above went to sunSideActivateCinematic.
                x.GetComponent<global::Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics>().Stop();
              }),
            UnscaledSilenceFor(2.0f)
          }),
        ScenarioExtensions.Then(
          If.FirstPuzzleIsMoon,
          () => new[]
          {
            ScenarioExtensions.Activates("moonSideLight"),
            ScenarioExtensions.Activates("headMoonLit"),
            ScenarioExtensions.Activates("doorMoonLit"),
            ScenarioExtensions.Executes("moonSideActivateCinematic",
              x =>
              {
                // The moon branch plays and stops the same moonSideActivateCinematic object, 6.2
                // seconds apart.
                x.GetComponent<global::Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics>().Play();
              }),
            UnscaledSilenceFor(6.2f),
            ScenarioExtensions.Executes("moonSideActivateCinematic",
              x =>
              {
                x.GetComponent<global::Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics>().Stop();
              }),
            UnscaledSilenceFor(2.0f)
          }),
        RestoreCamera,
        ScenarioExtensions.Says("imp",
          "I mean... On the <i>bright</i> side at least they're not dead!..",
          "see_ruslts",
          1.9f,
          true,
          SoundType.Default),
        ShortSilence,
        ScenarioExtensions.Says("imp",
          "...I hate this no less than you do.",
          "hate_no_less",
          1.5f,
          true,
          SoundType.Default),
        ShortSilence,
        Knowledge(x => x.Dialogs.PlaceOfOrigin.FirstPuzzleSolvedSeen = true),
        ProgressSaves,
        ShortSilence,
        ForceEnd
      };

    /// <summary>
    /// This mirrors FirstPuzzleSolved, except that the side conditions are swapped and the flag is
    /// SecondPuzzleSolvedSeen. When the first puzzle was the moon one, this lights the sun side;
    /// when it was the sun one, it lights the moon side.
    /// </summary>
    public static IEnumerable<DialogLine> SecondPuzzleSolved() =>
      new[]
      {
        ScenarioExtensions.Then(
          If.BothPuzzlesSolved,
          () => new[]
          {
            ScenarioExtensions.Activates("sunSideLight"),
            ScenarioExtensions.Activates("doorSunLit"),
            ScenarioExtensions.Activates("moonSideLight"),
            ScenarioExtensions.Activates("doorMoonLit"),
            ScenarioExtensions.Activates("headAllLit"),
            ScenarioExtensions.DeactivatesPermanently("headSunLit"),
            ScenarioExtensions.DeactivatesPermanently("headMoonLit"),
            ScenarioExtensions.Executes("fullActivateCinematic",
              x =>
              {
                // The timing matches the first method's combined branch: the door opens at 3.0
                // seconds, the stop comes at 6.7, and the camera is restored after 8.7.
                x.GetComponent<global::Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics>().Play();
              }),
            UnscaledSilenceFor(3.0f),
            ScenarioExtensions.Opens("door"),
            UnscaledSilenceFor(3.7f),
            ScenarioExtensions.Executes("moonSideActivateCinematic",
              x =>
              {
                x.GetComponent<global::Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics>().Stop();
              }),
            UnscaledSilenceFor(2.0f),
            RestoreCamera,
            ScenarioExtensions.Says("imp",
              "Ready?",
              "ready",
              1.2f,
              true,
              SoundType.Default),
            ShortSilence,
            ScenarioExtensions.Executes("apprentice",
              x =>
              {
                // The four enabled flags and the SecondPuzzleSolvedSeen write below sit inside
                // this branch, which ends with its own ProgressSaves and ForceEnd.
                x.GetComponent<global::Assets.CodeBase.View.Controllers.StageDialogs.DialogInteractor>().enabled = true;
              }),
            ScenarioExtensions.Executes("uncle",
              x =>
              {
                x.GetComponent<global::Assets.CodeBase.View.Controllers.StageDialogs.DialogInteractor>().enabled = true;
              }),
            ScenarioExtensions.Executes("tormentress",
              x =>
              {
                x.GetComponent<global::Assets.CodeBase.View.Controllers.StageDialogs.DialogInteractor>().enabled = true;
              }),
            ScenarioExtensions.Executes("storgz",
              x =>
              {
                x.GetComponent<global::Assets.CodeBase.View.Controllers.StageDialogs.DialogInteractor>().enabled = true;
              }),
            Knowledge(x => x.Dialogs.PlaceOfOrigin.SecondPuzzleSolvedSeen = true),
            ProgressSaves,
            ShortSilence,
            ForceEnd
          }),
        ScenarioExtensions.Then(
          If.FirstPuzzleIsMoon,
          () => new[]
          {
            ScenarioExtensions.Activates("sunSideLight"),
            ScenarioExtensions.Activates("headSunLit"),
            ScenarioExtensions.Activates("doorSunLit"),
            ScenarioExtensions.Executes("sunSideActivateCinematic",
              x =>
              {
                // The sun side is lit here under FirstPuzzleIsMoon, the reverse of
                // FirstPuzzleSolved, because this method handles the side not solved first.
                x.GetComponent<global::Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics>().Play();
              }),
            UnscaledSilenceFor(6.2f),
            ScenarioExtensions.Executes("moonSideActivateCinematic",
              x =>
              {
                x.GetComponent<global::Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics>().Stop();
              }),
            UnscaledSilenceFor(2.0f)
          }),
        ScenarioExtensions.Then(
          If.FirstPuzzleIsSun,
          () => new[]
          {
            ScenarioExtensions.Activates("moonSideLight"),
            ScenarioExtensions.Activates("headMoonLit"),
            ScenarioExtensions.Activates("doorMoonLit"),
            ScenarioExtensions.Executes("moonSideActivateCinematic",
              x =>
              {
                // Under FirstPuzzleIsSun this branch lights the moon side's light, head and door,
                // then plays its cinematic and waits 6.2 seconds.
                x.GetComponent<global::Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics>().Play();
              }),
            UnscaledSilenceFor(6.2f),
            ScenarioExtensions.Executes("moonSideActivateCinematic",
              x =>
              {
                // After this stop and a 2.0 second wait, the sequence moves on to the shared
                // RestoreCamera and imp lines, which end by setting SecondPuzzleSolvedSeen before
                // ProgressSaves.
                x.GetComponent<global::Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics>().Stop();
              }),
            UnscaledSilenceFor(2.0f)
          }),
        RestoreCamera,
        ScenarioExtensions.Says("imp",
          "I mean... On the <i>bright</i> side at least they're not dead!..",
          "see_ruslts",
          1.9f,
          true,
          SoundType.Default),
        ShortSilence,
        ScenarioExtensions.Says("imp",
          "...I hate this no less than you do.",
          "hate_no_less",
          1.5f,
          true,
          SoundType.Default),
        ShortSilence,
        Knowledge(x => x.Dialogs.PlaceOfOrigin.SecondPuzzleSolvedSeen = true),
        ProgressSaves,
        ShortSilence,
        ForceEnd
      };
  }
}
