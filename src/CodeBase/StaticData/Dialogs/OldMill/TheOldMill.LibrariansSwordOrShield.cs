/*
 * Supplies one scripted exchange for TheOldMill: a static method builds a fixed sequence where
 * each of two librarians speaks once, and each line is followed by the shared short silence entry.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.Dialogs.StageDialogs;

namespace CodeBase.StaticData.Dialogs.OldMill
{
    public partial class TheOldMill
    {
        private static IEnumerable<DialogLine> Librarians_Sword_Or_Shield()
        {
            // Each call builds a new array, and its order is the order of the exchange, so
            // removing a ShortSilence entry puts the two spoken lines next to each other.
            return new DialogLine[]
            {
                ScenarioExtensions.Says("librarian1", "The sword! It must have been a sword.", "8_must_sword",
                    2f, true, Speech.SoundType.Default),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("librarian2", "Are you sure it wasn’t a shield he eliminated first?", "5_shield_eliminated",
                    1.5f, true, Speech.SoundType.Default),
                DialogRepository.ShortSilence
            };
        }
    }
}
