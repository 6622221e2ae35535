/*
 * Immutable description of one dialogue choice: display text, whether it was already used, the
 * localisation term and the callback run when it is chosen.
 */
using System;

namespace View.UI.PlayerLines
{
    public class PlayerLineOption
    {
        public readonly string Text;
        public readonly bool Used;
        public readonly Action OnChosen;
        public readonly string Term;

        public PlayerLineOption(string text, bool used, Action onChosen, string term)
        {
            Text = text;
            OnChosen = onChosen;
            Term = term;
            Used = used;
        }
    }
}
