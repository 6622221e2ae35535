using System;
using UnityEngine;

namespace CodeBase.View.Components.UI
{
    /// <summary>
    /// One size stop: the exact size used at SliderValue.
    /// </summary>
    [Serializable]
    public class SizeToValue
    {
        public float SliderValue;
        public Vector2 Size;
    }
}
