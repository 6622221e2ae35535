/*
 * Pairs a DeathKind with a DeathAnimator prefab; IsDefault checks for HeadOff.
 */
namespace CodeBase.View.Controllers.Hero.Death
{
  public class DeathSetup
  {
    public DeathKind DeathKind;
    public DeathAnimator Prefab;

    private bool IsDefault()
    {
      return DeathKind == DeathKind.HeadOff;
    }
  }
}
