/*
 * Wraps a saved component whole, storing what PublicMemberClone returns along with the original
 * component's runtime type.
 */
using DesperateDevs.Utils;

namespace Infrastructure.EntitySerialization.ComponentSerialization
{
  public class FullySavedComponent: SavedComponent
  {
    public ISavedComponent Component;

    public FullySavedComponent(ISavedComponent component)
    {
      Component = (ISavedComponent) component.PublicMemberClone();
      ComponentType = component.GetType();
    }
  }
}
