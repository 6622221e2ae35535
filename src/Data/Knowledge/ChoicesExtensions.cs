/*
 * Adds a Choice only if Contains finds no equal entry already in the list, so repeated calls never
 * create duplicates.
 */
using System.Collections.Generic;
using CodeBase.Data.Knowledge;

namespace Data.Knowledge
{
  public static class ChoicesExtensions
  {
    public static void AddUnique(this List<Choice> choices, Choice choice)
    {
      if (!choices.Contains(choice))
        choices.Add(choice);
    }
  }
}
