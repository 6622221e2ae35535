/*
 * Tracks which ingredients have been added. It judges the puzzle solved when the added set,
 * enumerated, matches a fixed sequence of five ingredients.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.Dialogs.MidgetCaves;
using UnityEngine;

namespace CodeBase.Data.Knowledge.Dungeons
{
    [Serializable]
    public class ChemicalPuzzle
    {
        private static readonly Ingredients[] CorrectOrder =
        {
            Ingredients.LesserBlood, Ingredients.ZarnerMilk, Ingredients.Coagulant, Ingredients.BrownMucus, Ingredients.CradiumDust
        };

        [SerializeField] private HashSet<Ingredients> _ingredientsIn;
        private bool _solved;

        /// <summary>
        /// Creates the set lazily, so code that reaches it through this property never sees null,
        /// even if the field is null.
        /// </summary>
        private HashSet<Ingredients> IngredientsIn =>
            _ingredientsIn ?? (_ingredientsIn = new HashSet<Ingredients>());

        public void Add(Ingredients ingredient) =>
            IngredientsIn.Add(ingredient);

        public void Reset() => 
            IngredientsIn.Clear();

        public bool IsSolved
        {
            get
            {
                // Once a check succeeds, the result is cached in _solved and stays true for this
                // instance, even after Reset empties the set.
                if (_solved == false)
                    return _solved = IngredientsIn.SequenceEqual(CorrectOrder);
                return _solved;
            }
        }

        /// <summary>
        /// Compares only the count, so five distinct ingredients in any order count as all in.
        /// Adding the same ingredient twice does not raise the count.
        /// </summary>
        public bool AllAreIn() =>
            IngredientsIn.Count == CorrectOrder.Length;

        public bool Contains(Ingredients ingredient) =>
            IngredientsIn.Contains(ingredient);
    }
}
