/*
 * Serializable sequence node data naming a spell element; ToString turns element X into "First
 * Hero X Spell".
 */
using System;
using Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    [Serializable]
    public class FirstHeroSpellCustomData : NodeCustomData
    {
        public global::Mechanics.Element Element;

        public override string ToString()
        {
            return $"First Hero {Element.ToString()} Spell";
        }
    }
}
