/*
 * Holds two lists of saved entities, one for effects and one for affection.
 */
using System.Collections.Generic;
using Data.SavedEntities;

namespace Data
{
  public class EntityData
  {
    public List<SavedEntity> SavedEffectsData;
    public List<SavedEntity> SavedAffectionData;
  }
}
