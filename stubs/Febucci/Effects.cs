// Stand-in for Febucci's Text Animator effect bases and helpers (Febucci.UI.Core): what the custom text effects in src build on; nothing runs them here.
using System;
using System.Globalization;
using UnityEngine;

namespace Febucci.UI.Core
{
    [AttributeUsage(AttributeTargets.Class)]
    public class EffectInfoAttribute : Attribute
    {
        public readonly string tag;

        public EffectInfoAttribute(string tag)
        {
            this.tag = tag;
        }
    }

    public struct TimeData
    {
        public float deltaTime;
        public float timeSinceStart;
    }

    [Serializable]
    public class BehaviorDefaultValues
    {
        [Serializable]
        public class Defaults
        {
            public float shakeStrength = 0.085f;
            public float shakeDelay = 0.04f;
            public float hueShiftSpeed = 0.8f;
            public float hueShiftWaveSize = 0.08f;
        }

        public Defaults defaults = new Defaults();
    }

    [Serializable]
    public class AppearanceDefaultValues
    {
        [Serializable]
        public class Defaults
        {
            public float offsetDuration = 0.5f;
            public Vector2 offsetDir = Vector2.one;
            public float offsetAmplitude = 1f;
        }

        public Defaults defaults = new Defaults();
    }

    public abstract class EffectsBase
    {
        public float uniformIntensity = 1f;
        public TimeData time;

        public virtual void Initialize(int charactersCount)
        {
        }

        public virtual void SetModifier(string modifierName, string modifierValue)
        {
        }

        public virtual void Calculate()
        {
        }

        public abstract void ApplyEffect(ref CharacterData data, int charIndex);

        /// <summary>
        /// Multiplies the value by the parsed modifier; an unparsable modifier leaves it unchanged.
        /// </summary>
        protected void ApplyModifierTo(ref float value, string modifierValue)
        {
            if (FormatUtils.ParseFloat(modifierValue, out float multiplier))
                value *= multiplier;
        }
    }

    public abstract class BehaviorBase : EffectsBase
    {
        public abstract void SetDefaultValues(BehaviorDefaultValues data);
    }

    public abstract class AppearanceBase : EffectsBase
    {
        public float effectDuration = 0.3f;

        public abstract void SetDefaultValues(AppearanceDefaultValues data);
    }

    public static class FormatUtils
    {
        public static bool ParseFloat(string value, out float result) =>
            float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
    }

    public static class TextUtilities
    {
        /// <summary>
        /// 25 fixed unit directions spread around the circle, used instead of random numbers.
        /// </summary>
        public static readonly Vector3[] fakeRandoms = CreateFakeRandoms(25);

        public static void MoveChar(Vector3[] vertices, Vector3 delta)
        {
            for (int i = 0; i < vertices.Length; i++)
                vertices[i] += delta;
        }

        private static Vector3[] CreateFakeRandoms(int count)
        {
            var directions = new Vector3[count];
            for (int i = 0; i < count; i++)
            {
                // Steps of 7/25 of a turn visit every direction once in a scattered order.
                float angle = i * 7 % count * Mathf.PI * 2f / count;
                directions[i] = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0f);
            }

            return directions;
        }
    }

    public static class Tween
    {
        /// <summary>
        /// Quadratic ease-out over 0..1.
        /// </summary>
        public static float EaseOut(float t) => 1f - (1f - t) * (1f - t);
    }
}
