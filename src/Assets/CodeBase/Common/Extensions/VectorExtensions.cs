/*
 * Helpers for Vector2, Vector2Int and Vector3 values. Vectors are structs, so each helper edits or
 * builds a copy and the caller must assign the result. The screen conversions project through
 * Camera.main and flip y against Screen.height. The mirroring helpers reflect x against
 * GameplayConstants.ScreenRect.width. The remaining helpers rotate, jitter, truncate or compare
 * vectors.
 */
using System;
using UnityEngine;

namespace Assets.CodeBase.Common.Extensions
{
    public static class VectorExtensions
    {
        /// <summary>
        /// Changes only the local copy v, so the caller's vector stays the same unless it is
        /// reassigned.
        /// </summary>
        public static Vector3 X(this Vector3 v, float x)
        {
            v.x = x;
            return v;
        }
        
        public static Vector3 Y(this Vector3 v, float y)
        {
            v.y = y;
            return v;
        }
        
        
        public static Vector3 Z(this Vector3 v, float z)
        {
            v.z = z;
            return v;
        }
        
        

        public static Vector3 AddX(this Vector3 v, float xDelta)
        {
            v.x += xDelta;
            return v;
        }
        
        public static Vector3 AddY(this Vector3 v, float yDelta)
        {
            v.y += yDelta;
            return v;
        }
        
        public static Vector2 AddX(this Vector2 v, float xDelta)
        {
            v.x += xDelta;
            return v;
        }
        
        public static Vector2 AddY(this Vector2 v, float yDelta)
        {
            v.y += yDelta;
            return v;
        }
        
        public static Vector2 X(this Vector2 v, float x)
        {
            v.x = x;
            return v;
        }
        
        public static Vector2 Y(this Vector2 v, float y)
        {
            v.y = y;
            return v;
        }

        public static Vector2 Each(this Vector2 v, Func<float, float> func)
        {
            return new Vector2(func(v.x), func(v.y));
        }

        public static Vector2Int ToInt(this Vector2 v)
        {
            // The casts truncate toward zero: (-1.7, 2.9) becomes (-1, 2).
            return new Vector2Int((int) v.x, (int) v.y);
        }

        public static Vector2 ToScreenCoords(this Vector2 vector2)
        {
            Vector3 pos = Camera.main.WorldToScreenPoint(vector2);
            // Flips y so the origin is at the top of the screen. Assigning through a Vector2 drops
            // the projected depth to 0.
            pos = new Vector2(pos.x, Screen.height - pos.y);
            return pos;
        }
        
        public static Vector2 ToScreenCoords(this Vector3 vector3)
        {
            Vector3 pos = Camera.main.WorldToScreenPoint(vector3);
            pos = new Vector2(pos.x, Screen.height - pos.y);
            return pos;
        }

        
        
        public static Vector2 InvertX(this Vector2 vec)
        {
	        // Mirrors x across the screen width: on a 1920-wide rect, x 100 becomes 1820.
	        return new Vector2(GameplayConstants.ScreenRect.width - vec.x, vec.y);
        }

        public static Vector2 InvertX(this Vector2 vec, float corr)
        {
	        return new Vector2(GameplayConstants.ScreenRect.width - vec.x + corr, vec.y);
        }
        
        public static Vector2 InvertWorldToScreenX(this Vector2 vec, float corr)
        {
	        // Goes from world to screen, mirrors x and adds corr, then converts back to world.
	        // Because inverted is a Vector2, ScreenToWorldPoint receives a depth of 0.
	        var screenVec = Camera.main.WorldToScreenPoint(vec);
	        var inverted = new Vector2(GameplayConstants.ScreenRect.width - screenVec.x + corr, screenVec.y);
	        return Camera.main.ScreenToWorldPoint(inverted);
        }

        public static Vector2 Rotate(this Vector2 vector, float degrees)
        {
	        // A zero angle returns the input without any trigonometry.
	        if (degrees == 0)
	        {
		        return vector;
	        }
	        var radians = degrees * Mathf.Deg2Rad;
	        // Rotates counter-clockwise with the 2D rotation matrix: (1, 0) rotated by 90 degrees
	        // gives about (0, 1).
	        return new Vector2(vector.x * Mathf.Cos(radians) - vector.y * Mathf.Sin(radians), 
		        vector.x *Mathf.Sin(radians) + vector.y * Mathf.Cos(radians));
        }

        public static Vector2 RandomizeX(this Vector2 vector, float range)
        {
	        // The float overload of Random.Range includes both -range and range.
	        return vector.AddX(UnityEngine.Random.Range(-range, range));
        }
        
        public static Vector2 RandomizeY(this Vector2 vector, float range)
        {
	        return vector.AddY(UnityEngine.Random.Range(-range, range));
        }
        
        public static Vector2 RandomizeX(this Vector2 vector, float min, float max)
        {
	        return vector.AddX(UnityEngine.Random.Range(min, max));
        }
        
        public static Vector2 RandomizeY(this Vector2 vector, float min, float max)
        {
	        return vector.AddY(UnityEngine.Random.Range(min, max));
        }

        public static float XDistanceTo(this Vector3 vec1, Vector3 vec2)
        {
	        // Compares x only, so y and z are ignored: (1, 5, 0) and (-2, 0, 9) give 3.
	        return Mathf.Abs(vec1.x - vec2.x);
        }
    }
}
