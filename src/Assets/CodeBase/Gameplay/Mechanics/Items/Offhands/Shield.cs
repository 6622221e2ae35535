/*
 * Declares Shield as an Offhand subtype with no members of its own.
 */
namespace Assets.CodeBase.Gameplay.Mechanics.Items.Offhands {
  public class Shield : Offhand {
    
  }
}
