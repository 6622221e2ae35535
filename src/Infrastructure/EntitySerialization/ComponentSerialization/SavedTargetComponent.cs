/*
 * Saves a Target component as the Guid of its target affectable, plus its component type for
 * lookup.
 */
using System;
using static Gameplay.EffectProcessing.Common.EffectComponents;

namespace Infrastructure.EntitySerialization.ComponentSerialization
{
  public class SavedTargetComponent: SavedComponent
  {
    public Guid Id;

    public SavedTargetComponent(Target component)
    {
      Id = component.Value.Id;
      ComponentType = component.GetType();
    }
  }
}
