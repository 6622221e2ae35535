/*
 * Fluent colour setters: one channel of a Color, Graphic or SpriteRenderer, or a CanvasGroup's
 * alpha, is replaced and the receiver returned, so calls chain.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.CodeBase.Common.Extensions
{
    public static class ColorExtensions
    {
        /// <summary>
        /// The same colour with the given alpha.
        /// </summary>
        public static Color Alpha(this Color color, float alpha)
        {
            // Color is a struct, so only this copy changes and the caller's variable keeps its
            // alpha.
            color.a = alpha;
            return color;
        }

        /// <summary>
        /// Generic so a chain keeps the concrete type, e.g. an Image stays an Image.
        /// </summary>
        public static T Alpha<T>(this T graphic, float alpha) where T : Graphic
        {
            graphic.color = graphic.color.Alpha(alpha);
            return graphic;
        }

        public static SpriteRenderer Alpha(this SpriteRenderer renderer, float alpha)
        {
            renderer.color = renderer.color.Alpha(alpha);
            return renderer;
        }

        public static CanvasGroup Alpha(this CanvasGroup canvasGroup, float alpha)
        {
            canvasGroup.alpha = alpha;
            return canvasGroup;
        }

        public static T R<T>(this T graphic, float red) where T : Graphic
        {
            // The color property returns a copy; the changed copy must be assigned back for the
            // graphic to see it.
            Color color = graphic.color;
            color.r = red;
            graphic.color = color;
            return graphic;
        }

        public static T G<T>(this T graphic, float green) where T : Graphic
        {
            Color color = graphic.color;
            color.g = green;
            graphic.color = color;
            return graphic;
        }
    }
}
