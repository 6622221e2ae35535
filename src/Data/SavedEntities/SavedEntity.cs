/*
 * A serialized entity stored as a list of saved components. ToString lists their type names,
 * separated by spaces.
 */
using System.Collections.Generic;
using System.Linq;
using Infrastructure.EntitySerialization.ComponentSerialization;

namespace Data.SavedEntities
{
  public class SavedEntity
  {
    public List<SavedComponent> Components;

    public override string ToString() =>
      string.Join(" ", Components.Select(x => x.ComponentType.Name));
  }
}
