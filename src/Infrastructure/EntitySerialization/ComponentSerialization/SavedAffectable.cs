/*
 * Serializable holder for just the Guid of an IAffectable, taken when constructed.
 */
using System;
using Assets.CodeBase.Gameplay.Mechanics;

namespace Infrastructure.EntitySerialization.ComponentSerialization
{
  [Serializable]
  public class SavedAffectable
  {
    public Guid Id;

    public SavedAffectable(IAffectable affectable) =>
      Id = affectable.Id;
  }
}
