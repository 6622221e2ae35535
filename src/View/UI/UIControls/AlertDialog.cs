/*
 * A reusable dialog configured through a fluent builder. The builder is created on the first
 * access of Builder and cached on the dialog. Its constructor clears the header and hides both
 * buttons, but that reset runs only on that first access. Each button call sets the label and
 * replaces the button's listeners with a single one that closes the dialog and then runs the given
 * action. Pressing Return while the dialog is active clicks OK if the OK button is showing.
 */
using System;
using Assets.CodeBase.StaticData.Dialogs;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace View.UI.UIControls
{
    public class AlertDialog : MonoBehaviour
    {
        public TextMeshProUGUI HeaderText;
        public TextMeshProUGUI MessageText;

        public Button OkButton;
        public TextMeshProUGUI OkText;
        
        public Button CancelButton;
        public TextMeshProUGUI CancelText;
        
        private bool CanceledOnClickOutside = true;
        
        /// <summary>
        /// The same builder instance is returned on every access after the first.
        /// </summary>
        public AlertDialogBuilder Builder => _builder ?? (_builder = new AlertDialogBuilder(this));
        private AlertDialogBuilder _builder;

        private void Update()
        {
            // Update runs only while this object is active, so Return has an effect only while the
            // dialog is shown.
            if (Input.GetKeyDown(KeyCode.Return))
                NotifyOk();
        }

        private void NotifyOk()
        {
            // Close and the builder constructor hide the OK button, so Return does nothing unless
            // an OK call has shown it.
            if (OkButton.IsActive())
                OkButton.onClick.Invoke();
        }

        public bool IsVisible() => gameObject.activeSelf;
        public void Close()
        {
            // Both buttons are hidden so that a later Show without new button calls displays
            // neither.
            CancelButton.gameObject.SetActive(false);
            OkButton.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
        public void Show() => gameObject.SetActive(true);

        public class AlertDialogBuilder
        {
            private readonly AlertDialog _dialog;

            public AlertDialogBuilder(AlertDialog dialog)
            {
                _dialog = dialog;
                // The header is cleared only when one is assigned.
                if (_dialog.HeaderText != null)
                    _dialog.HeaderText.text = "";
                _dialog.OkButton.gameObject.SetActive(false);
                _dialog.CancelButton.gameObject.SetActive(false);
            }

            public AlertDialogBuilder Message(string message)
            {
                _dialog.MessageText.text = message;
                return this;
            }

            public AlertDialogBuilder Header(string header)
            {
                _dialog.HeaderText.text = header;
                return this;
            }

            public AlertDialogBuilder OkButton()
            {
                // The label is LocalizeOrWarnAndUse applied to this key with "OK" passed as its
                // argument, and there is no click action.
                SetupButton(_dialog.OkButton, _dialog.OkText, "Menues/AlertDialog/OK".LocalizeOrWarnAndUse("OK"), null);
                return this;
            }
            
            public AlertDialogBuilder OkButton(string label)
            {
                SetupButton(_dialog.OkButton, _dialog.OkText, label, null);
                return this;
            }
            
            public AlertDialogBuilder OkButton(Action action)
            {
                SetupButton(_dialog.OkButton, _dialog.OkText, "Menues/AlertDialog/OK".LocalizeOrWarnAndUse("OK"), action);
                return this;
            }
            
            public AlertDialogBuilder OkButton(string label, Action action)
            {
                SetupButton(_dialog.OkButton, _dialog.OkText, label, action);
                return this;
            }

            public AlertDialogBuilder CancelButton()
            {
                SetupButton(_dialog.CancelButton, _dialog.CancelText, "Menues/AlertDialog/Cancel".LocalizeOrWarnAndUse("Cancel"), null);
                return this;
            }
            
            public AlertDialogBuilder CancelButton(Action action)
            {
                SetupButton(_dialog.CancelButton, _dialog.CancelText, "Menues/AlertDialog/Cancel".LocalizeOrWarnAndUse("Cancel"), action);
                return this;
            }

            public AlertDialogBuilder CancelButton(string label)
            {
                SetupButton(_dialog.CancelButton, _dialog.CancelText, label, null);
                return this;
            }
            
            public AlertDialogBuilder CancelButton(string label, Action action)
            {
                SetupButton(_dialog.CancelButton, _dialog.CancelText, label, action);
                return this;
            }

            /// <summary>
            /// This only activates the dialog and does not reset the text or buttons set earlier.
            /// </summary>
            public void Show() => _dialog.Show();

            private void SetupButton(Button button, TextMeshProUGUI text, string label, Action action)
            {
                text.text = label;
                button.gameObject.SetActive(true);
                // Existing listeners are removed first, so calling OkButton twice leaves one
                // handler rather than two.
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() =>
                {
                    // The dialog closes and the listeners are removed before the action runs. As a
                    // result, an action that sets up and shows the dialog again through Builder
                    // keeps the new listeners it adds.
                    _dialog.Close();
                    button.onClick.RemoveAllListeners();
                    action?.Invoke();
                });
            }
        }
    }
}
