/*
 * Inspector pairing of an Element with an effect GameObject, shown and hidden by toggling that
 * object's active state.
 */
using Mechanics;
using UnityEngine;

namespace View.UI.Cursor
{
    [System.Serializable]
    public class EnchantFx
    {
        public Element Element;
        public GameObject GameObject;

        public void Activate() =>
            GameObject.SetActive(true);

        public void Deactivate() =>
            GameObject.SetActive(false);
    }
}
