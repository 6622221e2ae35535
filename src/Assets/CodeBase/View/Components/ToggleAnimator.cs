/*
 * Mirrors a UI Toggle's state into the Animator's "isOn" bool. Awake adds a listener that forwards
 * each change, and OnDestroy removes it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.CodeBase.View.Components
{
    [RequireComponent(typeof(Toggle), typeof(Animator))]
    public class ToggleAnimator : MonoBehaviour
    {
        private Toggle _toggle;
        private Animator _animator;
        
        private void Awake()
        {
            _animator = GetComponent<Animator>();
            _toggle = GetComponent<Toggle>();
            _toggle.onValueChanged.AddListener(OnToggleChange);
        }
        
        private void OnDestroy()
        {
            _toggle.onValueChanged.RemoveListener(OnToggleChange);
        }

        private void Start()
        {
            // onValueChanged fires only when the value changes, so the starting state has to be
            // copied once here.
            _animator.SetBool("isOn", _toggle.isOn);
        }

        private void OnToggleChange(bool trigger)
        {
            _animator.SetBool("isOn", trigger);
        }
    }
}
