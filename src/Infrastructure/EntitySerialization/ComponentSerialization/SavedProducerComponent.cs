/*
 * Saves a Producer component as the Guid of its producing affectable, plus its component type for
 * lookup.
 */
using System;
using static Gameplay.EffectProcessing.Common.EffectComponents;

namespace Infrastructure.EntitySerialization.ComponentSerialization
{
  public class SavedProducerComponent: SavedComponent
  {
    public Guid Id;

    public SavedProducerComponent(Producer component)
    {
      Id = component.Value.Id;
      ComponentType = component.GetType();
    }
  }
}
