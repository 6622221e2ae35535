/*
 * Puzzle colors with implicit values. None (0) is the default, and AllColors is last at 7.
 */
namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle
{
    public enum PuzzleColor
    {
        None, Green, Blue, Yellow, Red, Purple, Orange, AllColors
    }
}
