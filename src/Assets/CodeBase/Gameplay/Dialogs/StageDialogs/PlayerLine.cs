/*
 * A reply the player can pick in a stage dialog, holding design text and a localization term. Its
 * text is looked up under a term built from the scenario id and the fixed actor name "player",
 * falling back to the design text. Choosing it calls GetLinesFunc to get the lines that follow.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Dialogs;
using Gameplay.Dialogs.StageDialogs;
using I2.Loc;

namespace Assets.CodeBase.Gameplay.Dialogs.StageDialogs
{
    public class PlayerLine
    {
        public const string PlayerActorName = "player";

        public readonly string DesignText;
        public readonly string LocalizationTerm;

        public Func<IEnumerable<DialogLine>> GetLinesFunc;
        public bool IgnoreUsed;

        public PlayerLine(string designText, string localizationTerm)
        {
            DesignText = designText;
            LocalizationTerm = localizationTerm;
        }

        public string GetText(DialogScenarioId scenarioId, bool ignoreWarning)
        {
            // With ignoreWarning a null I2 translation silently falls back to the design text;
            // otherwise LocalizeOrWarnAndUse is given the design text as fallback.
            if (ignoreWarning)
                return LocalizationManager.GetTranslation(BuildFullTerm(scenarioId)) ?? DesignText;

            return BuildFullTerm(scenarioId).LocalizeOrWarnAndUse(DesignText);
        }

        public IEnumerable<DialogLine> Fulfill()
        {
            // GetLinesFunc is not set by the constructor and must be assigned before this is
            // called.
            return GetLinesFunc();
        }

        public override string ToString()
        {
            return DesignText;
        }

        public string BuildFullTerm(DialogScenarioId scenarioId)
        {
            // Scenario X with term Yes gives "Dialogs/X/player_Yes".
            return string.Format("Dialogs/{0}/{1}_{2}", scenarioId, PlayerActorName, LocalizationTerm);
        }
    }
}
