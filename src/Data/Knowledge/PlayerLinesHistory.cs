/*
 * Records player lines used per dialog scenario by storing an "id/term" key in a set. Adding the
 * same pair twice still leaves a single entry.
 */
using System.Collections.Generic;
using Assets.CodeBase.StaticData.EntityIds;

namespace Data.Knowledge
{
  public class PlayerLinesHistory
  {
    public HashSet<string> History = new HashSet<string>();

    public void AddHistory(DialogScenarioId id, string term) =>
      History.Add(Hash(id, term));

    /// <summary>
    /// Joins the id's string form and the term with a slash; for example, id X and term "ask" give
    /// "X/ask".
    /// </summary>
    private string Hash(DialogScenarioId id, string term) =>
      $"{id}/{term}";

    public bool Contains(DialogScenarioId id, string term) =>
      History.Contains(Hash(id, term));
  }
}
