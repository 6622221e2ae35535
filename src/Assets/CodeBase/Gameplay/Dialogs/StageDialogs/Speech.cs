/*
 * One spoken line in a stage dialog: design text, localization term, display time, color, sound
 * type and flags for waiting and shouting. GetText localizes a term built from the scenario id and
 * the speaker's name, with the design text as fallback. When Param is set, the text is used as a
 * format string with Param as argument {0}.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Dialogs;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.Gameplay.Dialogs.StageDialogs
{
    [NoReflectionBaking]
    public class Speech
    {
        public string DesignText;
        public string LocalizationTerm;
        public float ShowDuration;
        public Color Color;
        public bool WaitToEnd;
        /// <summary>
        /// Not set by the constructor, so it stays false unless assigned.
        /// </summary>
        public bool IsShouting;
        public SoundType Sound;
        public object Param;

        public Speech(string designText, string localizationTerm, float showDuration, Color color, bool waitToEnd,
            SoundType sound, object param = null)
        {
            DesignText = designText;
            ShowDuration = showDuration;
            Color = color;
            LocalizationTerm = localizationTerm;
            WaitToEnd = waitToEnd;
            Sound = sound;
            Param = param;
        }

        public string GetText(DialogScenarioId scenarioId, string actorName)
        {
            if (Param != null)
                return string.Format(BuildFullTerm(scenarioId, actorName).LocalizeOrWarnAndUse(DesignText), Param);

            return BuildFullTerm(scenarioId, actorName).LocalizeOrWarnAndUse(DesignText);
        }

        public string BuildFullTerm(DialogScenarioId scenarioId, string actorName)
        {
            // Scenario X, actor "imp", term Hello gives "Dialogs/X/imp_Hello", the same pattern
            // PlayerLine uses with "player".
            return string.Format("Dialogs/{0}/{1}_{2}", scenarioId, actorName, LocalizationTerm);
        }
        public enum SoundType
        {
            Default,
            Laugh,
            Anger,
            Fear,
            Custom1,
            Custom2,
            Custom3,
            Custom4,
            Denied,
            Loud
        }
    }
}
