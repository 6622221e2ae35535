/*
 * Shows and hides an instruction stripe by setting its text and driving the "show" bool on the
 * Animator that Awake takes from the same object. ShouldShow stores that state and forwards it to
 * the animator.
 */
using TMPro;
using UnityEngine;

namespace Assets.CodeBase.View.UI.UIControls
{
    public class InstructionStripeController : MonoBehaviour
    {
        /// <summary>
        /// Hashed once per instance, so SetBool uses an int id instead of looking up the name
        /// string.
        /// </summary>
        private readonly int showHash = Animator.StringToHash("show");

        private bool shouldShow;
        private Animator animator;

        public TextMeshProUGUI Text;

        public bool ShouldShow
        {
            get { return shouldShow; }
            // Needs the animator from Awake, so setting this earlier fails.
            set
            {
                shouldShow = value;
                animator.SetBool(showHash, value);
            }
        }

        public void Awake()
        {
            animator = GetComponent<Animator>();
        }

        public void Show(string text)
        {
            Text.text = text;
            ShouldShow = true;
        }

        public void Hide()
        {
            ShouldShow = false;
        }
    }
}
