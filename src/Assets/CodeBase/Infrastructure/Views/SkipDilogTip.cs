/*
 * Each frame, keeps Hint active exactly while Game.HasActiveDialog is true, calling SetActive only
 * when the two differ.
 */
using Assets.CodeBase.Common;
using UnityEngine;

namespace Assets.CodeBase.Infrastructure.Views
{
    public class SkipDilogTip : MonoBehaviour
    {
        public GameObject Hint;

        private void Update()
        {
            if (Hint.activeSelf != Game.HasActiveDialog)
            {
                Hint.SetActive(Game.HasActiveDialog);
            }
        }
    }
}
