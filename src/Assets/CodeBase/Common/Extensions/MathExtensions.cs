/*
 * Angle clamping, near-zero tests and hit tests against circles and against the opaque pixels of a
 * texture. The texture tests map a point into texture pixels by subtracting the rect origin,
 * flipping y against the rect height and dividing by scale, so rect y runs opposite to texture
 * rows.
 */
using UnityEngine;

namespace Assets.CodeBase.Common.Extensions
{
    public static class MathExtensions
    {
        /// <summary>
        /// Wraps value into [0, 360), then, if it lies outside the range, moves it to the nearer
        /// bound by the shortest angle. min above max means the range wraps through 0. E.g. 100 in
        /// [0, 90] becomes 90, and 200 in [300, 60] becomes 300.
        /// </summary>
        public static float ClampAngle(float value, float min, float max)
        {
            value %= 360;
            if (value < 0)
                value += 360;

            bool minMaxIsShifted = min > max;
            
            if (!minMaxIsShifted && (value < min || value > max) ||
                 minMaxIsShifted && value < min && value > max)
            {
                float toMin = Mathf.DeltaAngle(value, min);
                float toMax = Mathf.DeltaAngle(value, max);
                float closest = Mathf.Abs(toMin) < Mathf.Abs(toMax) ? toMin : toMax;
                value += closest;
            }

            return value;
        }

        /// <summary>
        /// double.Epsilon is the smallest positive subnormal, so in practice this passes only exact
        /// zero.
        /// </summary>
        public static bool IsZero(this double value)
        {
            return System.Math.Abs(value) <= double.Epsilon;
        }
        
        public static bool IsZero(this float value)
        {
            return Mathf.Abs(value) <= float.Epsilon;
        }

        /// <summary>
        /// Treats the AOE as a square of side AOE around its center, intersects it with testedPos,
        /// then steps one unit at a time through the overlap and returns true on the first sampled
        /// pixel with any alpha. E.g. with testedPos (10,10,20,20) at scale 1, the overlap point
        /// (15,12) samples pixel (5,18).
        /// </summary>
        public static bool AOEOverlapsArea(Vector2 AOECenter, float AOE, Rect testedPos, Texture2D area, float scale = 1)
        {
            Rect AOEpos = new Rect(AOECenter.x - AOE / 2, AOECenter.y - AOE / 2, AOE, AOE);
            if (!AOEpos.Overlaps(testedPos))
                return false;

            float x = Mathf.Max(testedPos.x, AOEpos.x);
            float y = Mathf.Max(testedPos.y, AOEpos.y);
            float xMax = Mathf.Min(testedPos.xMax, AOEpos.xMax);
            float yMax = Mathf.Min(testedPos.yMax, AOEpos.yMax);

            Rect overlapPos = new Rect(x, y, xMax - x, yMax - y);
            for (int i = 0; i < overlapPos.width; i++)
            {
                for (int j = 0; j < overlapPos.height; j++)
                {
                    float xPos = overlapPos.x + i;
                    float yPos = overlapPos.y + j;
                    Vector2 pixelPos = new Vector2((xPos - testedPos.x) / scale, (testedPos.height - (yPos - testedPos.y)) / scale);
                    
                    if (area.GetPixel(Mathf.RoundToInt(pixelPos.x), Mathf.RoundToInt(pixelPos.y)).a > 0)
                        return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Compares squared distances, so a point on the boundary counts as inside.
        /// </summary>
        public static bool IsPointInCircle(float x0, float y0, float r, float x1, float y1)
        {
            return Mathf.Pow(x0 - x1, 2) + Mathf.Pow(y0 - y1, 2) <= r * r;
        }

        /// <summary>
        /// The hit rect is the texture size times scale, placed at screenPos; pixel coordinates are
        /// truncated, and alpha must be strictly above the threshold.
        /// </summary>
        public static bool IsPointInAlphaArea(Vector2 point, Vector2 screenPos, Texture2D area, float alphaThreshold = 0, float scale = 1)
        {
            Rect checkedPos = new Rect(screenPos.x, screenPos.y, area.width * scale, area.height * scale);
            if (checkedPos.Contains(point))
            {
                Vector2 pixelPos = new Vector2((point.x - screenPos.x) / scale, (checkedPos.height - (point.y - screenPos.y)) / scale);
                
                if (area.GetPixel((int) pixelPos.x, (int) pixelPos.y).a > alphaThreshold)
                    return true;
            }

            return false;
        }
        
        /// <summary>
        /// Here the rect is given directly, so its size need not equal the texture size times
        /// scale.
        /// </summary>
        public static bool IsPointInAlphaArea(Vector2 point, Rect pos, Texture2D area, float alphaThreshold = 0, float scale = 1)
        {
            if (pos.Contains(point))
            {
                Vector2 pixelPos = new Vector2((point.x - pos.x) / scale, (pos.height - (point.y - pos.y)) / scale);
                
                if (area.GetPixel((int) pixelPos.x, (int) pixelPos.y).a > alphaThreshold)
                    return true;
            }

            return false;
        }

        public static float Abs(this float f) => 
            Mathf.Abs(f);
    }
}
