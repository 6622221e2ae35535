// Plain stand-in for Febucci's Text Animator (Febucci.UI): ShowText puts the whole text at once into the text on the same object; animates nothing.
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace Febucci.UI
{
    public class TextAnimator : MonoBehaviour
    {
        public float EffectIntensityMultiplier = 1f;

        public bool allLettersShown { get; internal set; }

        public void BuildTagsDatabase()
        {
        }
    }

    [RequireComponent(typeof(TextAnimator))]
    public class TextAnimatorPlayer : MonoBehaviour
    {
        public bool useTypeWriter = true;
        public float waitForNormalChars = 0.03f;
        public float waitLong = 0.6f;
        public float waitMiddle = 0.2f;

        public UnityEvent onTypewriterStart = new UnityEvent();
        public UnityEvent onTextShowed = new UnityEvent();

        private TextAnimator _textAnimator;

        public TextAnimator textAnimator
        {
            get
            {
                if (_textAnimator == null)
                    _textAnimator = GetComponent<TextAnimator>();
                return _textAnimator;
            }
        }

        /// <summary>
        /// The text is shown in full at once: the typewriter (when used) starts and ends at once,
        /// so onTextShowed is raised straight away.
        /// </summary>
        public void ShowText(string text)
        {
            TMP_Text target = GetComponent<TMP_Text>();
            if (target != null)
                target.text = text;

            if (useTypeWriter)
                onTypewriterStart.Invoke();

            textAnimator.allLettersShown = true;
            onTextShowed.Invoke();
        }

        public void SkipTypewriter()
        {
        }
    }
}
