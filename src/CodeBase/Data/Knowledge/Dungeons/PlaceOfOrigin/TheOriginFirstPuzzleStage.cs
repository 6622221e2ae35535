/*
 * Stages of the first puzzle in order, from None at 0 through FirstPuzzleSolved at 3.
 */
namespace CodeBase.Data.Knowledge.Dungeons.PlaceOfOrigin
{
    public enum TheOriginFirstPuzzleStage
    {
        None = 0,
        FirstPuzzleSeen = 1,
        FirstPuzzleSacrificeChosen = 2,
        FirstPuzzleSolved = 3
    }
}
