/*
 * Named conditions for the PlaceOfOrigin dialog, each a lambda wrapped by
 * DialogRepository.Condition. They read the two puzzle stages, the choices recorded for this place
 * and for the fisherman town, and the per-character down flags.
 */
using System;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Data.Knowledge;
using CodeBase.Data.Knowledge.Dungeons.PlaceOfOrigin;

namespace CodeBase.StaticData.Dialogs.PlaceOfOrigin
{
  public partial class PlaceOfOrigin
  {
    /// <summary>
    /// The named conditions the puzzle and farewell lines read as If.X; each is the same check the
    /// scenarios above build for themselves, read anew each time it is asked.
    /// </summary>
    private static class If
    {
      /// <summary>
      /// True only when both stages hold their solved value; either puzzle at any other stage makes
      /// it false.
      /// </summary>
      public static readonly Func<bool> BothPuzzlesSolved = DialogRepository.Condition(() =>
        DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.SecondPuzzleStage == TheOriginSecondPuzzleStage.SecondPuzzleSolved &&
        DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.FirstPuzzleStage == TheOriginFirstPuzzleStage.FirstPuzzleSolved);
      /// <summary>
      /// Checked apart from FirstPuzzleIsMoon, so if neither choice is in the set, both conditions
      /// are false.
      /// </summary>
      public static readonly Func<bool> FirstPuzzleIsSun = DialogRepository.Condition(() =>
        DialogRepository.Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsSun));
      public static readonly Func<bool> FirstPuzzleIsMoon = DialogRepository.Condition(() =>
        DialogRepository.Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsMoon));
      /// <summary>
      /// This and the next two NotDown conditions are plain negations, true until the matching Down
      /// flag is set.
      /// </summary>
      public static readonly Func<bool> ApprenticeIsNotDown = DialogRepository.Condition(() =>
        !DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.ApprenticeDown);
      public static readonly Func<bool> UncleIsNotDown = DialogRepository.Condition(() =>
        !DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.UncleDown);
      public static readonly Func<bool> StorgzIsNotDown = DialogRepository.Condition(() =>
        !DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.StorgzDown);
      /// <summary>
      /// Unlike the other NotDown checks, this one also needs TormentressSaved among the fisherman
      /// town choices. It is false when she was not saved, whatever TormentressDown holds.
      /// </summary>
      public static readonly Func<bool> VerzillaIsNotDown = DialogRepository.Condition(() =>
        DialogRepository.Player.Knowledge.Choices.FishermanTown.Contains(Choice.TormentressSaved) &&
        !DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.TormentressDown);
    }
  }
}
