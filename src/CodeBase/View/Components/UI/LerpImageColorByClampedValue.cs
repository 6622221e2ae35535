/*
 * Colors a set of images from a value by interpolating between the two neighbouring entries of a
 * grade list sorted from highest to lowest grade.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CodeBase.View.Components.UI
{
    public class LerpImageColorByClampedValue : MonoBehaviour
    {
        public List<Image> ImagesToColor;
        public List<ColorByGrade> ColorGradesHighToLow;

        /// <summary>
        /// Example with grades 1 red, 0.5 yellow, 0 green: 0.75 lies between 1 and 0.5, giving
        /// progress (1−0.75)/(1−0.5)=0.5, halfway red to yellow; 0.25 first sets red, then lerps
        /// yellow to green at 0.5. A value below the lowest grade ends on the lowest color, and a
        /// value above the highest grade leaves the colors unchanged.
        /// </summary>
        public void UpdateColors(float value)
        {
            for (var i = 0; i < ColorGradesHighToLow.Count; i++)
            {
                var gradeToValue = ColorGradesHighToLow[i];
                if (Mathf.Abs(value - gradeToValue.Grade) < float.Epsilon)
                {
                    foreach (var image in ImagesToColor)
                    {
                        image.color = gradeToValue.Color;
                    }
                    break;
                }

                if (!(value < gradeToValue.Grade))
                    continue;
                
                if (i < ColorGradesHighToLow.Count - 1 && value > ColorGradesHighToLow[i + 1].Grade)
                {
                    var prevGradeToValue = ColorGradesHighToLow[i + 1];
                    foreach (var image in ImagesToColor)
                    {
                        var lerpProgress = (gradeToValue.Grade - value) / (gradeToValue.Grade - prevGradeToValue.Grade);
                        image.color = Color.LerpUnclamped(gradeToValue.Color, prevGradeToValue.Color, lerpProgress);
                    }

                    break;
                }

                foreach (var image in ImagesToColor)
                { 
                    // No lower neighbour holds the value, so take this grade's color and keep
                    // walking; a later, lower grade may override it.
                    image.color = gradeToValue.Color;
                }
            }
        }

    }
}
