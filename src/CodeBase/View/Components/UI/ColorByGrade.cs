/*
 * Serializable pair of a grade threshold and its image color.
 */
using System;
using UnityEngine;

namespace CodeBase.View.Components.UI
{
    [Serializable]
    public class ColorByGrade
    {
        public float Grade;
        public Color Color;
    }
}
