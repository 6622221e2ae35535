// Stand-in for Odin Inspector (Sirenix.OdinInspector): the inspector attributes src uses; they only mark members.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ShowInInspectorAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class HideLabelAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ReadOnlyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class RequiredAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class AssetsOnlyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class MinMaxSliderAttribute : Attribute
    {
        public readonly float MinValue;
        public readonly float MaxValue;

        /// <summary>
        /// Odin's own constructor also takes an optional flag for showing value fields beside the
        /// slider; this one takes only the two bounds.
        /// </summary>
        public MinMaxSliderAttribute(float minValue, float maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public abstract class PropertyGroupAttribute : Attribute
    {
        public readonly string GroupId;

        protected PropertyGroupAttribute(string groupId)
        {
            GroupId = groupId;
        }
    }

    public class DropdownGroupAttribute : PropertyGroupAttribute
    {
        public DropdownGroupAttribute(string groupId) : base(groupId)
        {
        }
    }

    public class BoxGroupAttribute : PropertyGroupAttribute
    {
        public BoxGroupAttribute(string groupId) : base(groupId)
        {
        }
    }

    public class HorizontalGroupAttribute : PropertyGroupAttribute
    {
        public HorizontalGroupAttribute(string groupId) : base(groupId)
        {
        }
    }
}
