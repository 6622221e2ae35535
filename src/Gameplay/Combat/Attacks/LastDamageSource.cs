/*
 * Records what dealt the latest damage. The affectable source, its front order and its toughness
 * come from the constructor, and the element, origin and flags are set afterwards by the creator.
 */
using Assets.CodeBase.Gameplay.Mechanics;
using Mechanics;

namespace Gameplay.Combat.Attacks {
  public class LastDamageSource {
    public IAffectable Affectable;
    public int FrontOrder;
    public Toughness Toughness;

    public Element Element;
    public DamageOrigin Origin;
    public bool CanBlowUpEnemy;
    public bool IsElectric;

    public LastDamageSource(IAffectable affectable, int order, Toughness toughness) {
      Toughness = toughness;
      Affectable = affectable;
      FrontOrder = order;
    }
  }
}
