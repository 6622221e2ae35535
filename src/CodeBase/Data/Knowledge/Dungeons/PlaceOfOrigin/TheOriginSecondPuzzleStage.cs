/*
 * The same four stages as the first puzzle, applied to the second one, with values matching one
 * for one.
 */
namespace CodeBase.Data.Knowledge.Dungeons.PlaceOfOrigin
{
    public enum TheOriginSecondPuzzleStage
    {
        None = 0,
        SecondPuzzleSeen = 1,
        SecondPuzzleSacrificeChosen = 2,
        SecondPuzzleSolved = 3
    }
}
