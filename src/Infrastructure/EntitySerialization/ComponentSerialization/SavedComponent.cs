/*
 * Base record for saved components; ComponentType drives hydration lookup and ToString.
 */
using System;

namespace Infrastructure.EntitySerialization.ComponentSerialization
{
  [Serializable]
  public abstract class SavedComponent
  {
    public Type ComponentType;

    public override string ToString() => ComponentType.Name;
  }
}
