/*
 * Gives a UI button gamepad control: on Awake it adds an InvokeByGamepad component and passes it
 * this object's Button.
 */
using Assets.CodeBase.Infrastructure;
using UnityEngine;
using UnityEngine.UI;

namespace View.PlayerInput.UIByGamepad
{
    public class AddInvokeByGamepad : MonoBehaviour
    {
        private void Awake() =>
            Injected
                .AddInjectedComponent<InvokeByGamepad>(gameObject)
                .Button = GetComponent<Button>();
    }
}
