/*
 * Boss-context component holding a SpriteFX reference for an ability entity.
 */
using Assets.CodeBase.View.Components;
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class SpawnFx : IComponent {
    public SpriteFX Value;
  }
}
