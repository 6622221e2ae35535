using Entitas;

namespace Infrastructure.EntitySerialization.ComponentSerialization
{
  /// <summary>
  /// Marks a component that entity serialization writes into the save.
  /// </summary>
  public interface ISavedComponent : IComponent
  {
  }
}
