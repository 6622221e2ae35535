/*
 * Marks a puzzle whose Solved flag can be read and set.
 */
namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles {
    public interface ISolvable {
        bool Solved { get; set; }
    }
}
