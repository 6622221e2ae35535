/*
 * Play-mode test helpers: one walks down a transform hierarchy through first children, and the
 * other clicks the first PlayerLineItem whose term ends with given text.
 */
using System.Linq;
using UnityEngine;
using View.UI.PlayerLines;

namespace Tests.Extensions
{
    public static class PlayExtensions
    {
        public static Transform GetFirstChildBy(this Transform transform, int generation)
        {
            // Generation 2 returns the first child of the first child; a missing child makes
            // GetChild throw.
            if (generation == 0)
                return transform;
            generation--;

            return GetFirstChildBy(transform.GetChild(0), generation);
        }

        public static void SelectByPlayerTerm(this string dialog)
        {
            // The lowercase ending of Term, as long as dialog, is compared with the lowercase
            // dialog, so a case-insensitive suffix match is needed. First throws if none matches.
            GameObject.FindObjectsOfType<PlayerLineItem>()
                .First(item => item.Term.ToLower().Substring(item.Term.Length - dialog.Length)
                    .Contains(dialog.ToLower()))
                .OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
        }
    }
}
