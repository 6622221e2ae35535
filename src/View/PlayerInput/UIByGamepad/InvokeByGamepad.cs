/*
 * Each Update it invokes the assigned button's click handlers if the input service reports the
 * attack button released, so a gamepad can press the button.
 */
using Infrastructure.InputService;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace View.PlayerInput.UIByGamepad
{
    public class InvokeByGamepad : MonoBehaviour
    {
        public Button Button;
        
        private InputService _input;

        [Inject]
        private void Construct(InputService input) => 
            _input = input;

        private void Update()
        {
            if (_input.GetAttackButtonUp)
                Button.onClick.Invoke();
        }
    }
}
