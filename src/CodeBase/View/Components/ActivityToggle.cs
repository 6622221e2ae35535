/*
 * Shows at most one object from a list and hides the rest, starting with the index set in
 * ActiveOnStart.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CodeBase.View.Components
{
    public class ActivityToggle : MonoBehaviour
    {
        public List<GameObject> Objects;
        
        public int ActiveOnStart;

        void Start() =>
            Toggle(ActiveOnStart);

        public void Toggle(int index)
        {
            for (int i = 0; i < Objects.Count; i++)
            {
                // An index outside 0..Count-1 leaves every object inactive.
                Objects[i].SetActive(i == index);
            }
        }
    }
}
