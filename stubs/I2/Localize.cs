// Working replacement of I2 Localization's Localize component and LocalizedString (I2.Loc): put the term's translation into the text on the same object.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        public string mTerm;

        public UnityEvent LocalizeEvent = new UnityEvent();

        /// <summary>
        /// Setting the term localizes the object at once.
        /// </summary>
        public string Term
        {
            get => mTerm;
            set
            {
                mTerm = value;
                OnLocalize(true);
            }
        }

        private void OnEnable()
        {
            if (!LocalizationManager.ActiveComponents.Contains(this))
                LocalizationManager.ActiveComponents.Add(this);
            OnLocalize();
        }

        private void OnDisable() =>
            LocalizationManager.ActiveComponents.Remove(this);

        /// <summary>
        /// An empty or unknown term leaves the text as it is.
        /// </summary>
        public void OnLocalize(bool Force = false)
        {
            if (string.IsNullOrEmpty(mTerm))
                return;

            string translation = LocalizationManager.GetTranslation(mTerm);
            if (translation != null)
            {
                TMP_Text text = GetComponent<TMP_Text>();
                if (text != null)
                    text.text = translation;
            }

            LocalizeEvent.Invoke();
        }
    }

    /// <summary>
    /// A term that reads as its translation in the current language (null when unknown).
    /// </summary>
    [Serializable]
    public struct LocalizedString
    {
        public string mTerm;

        public static implicit operator string(LocalizedString localized) => localized.ToString();

        public override string ToString() => LocalizationManager.GetTranslation(mTerm);
    }
}
