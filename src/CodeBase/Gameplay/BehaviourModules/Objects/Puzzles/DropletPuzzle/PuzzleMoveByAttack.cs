/*
 * Each time the monster takes damage, the mover steps one stop along Direction. Only the sign of
 * Direction matters, and 1 heads toward larger x.
 */
using Gameplay.Combat.Attacks;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle {
  public class PuzzleMoveByAttack : EnemyDependant {
    public DropletPuzzleMover Mover;
    public float Direction = 1f;

    protected override void OnStart() {
      base.OnStart();
      Monster.DamageTaken += OnAttacked;
    }

    private void OnAttacked(TakenDamage dmg) => 
      Mover.MoveHorizontally(Direction);
  }
}
