// Working replacement of Zenject (written from the calls in src/): injection attributes.
using System;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Parameter
        | AttributeTargets.Property | AttributeTargets.Field)]
    public class InjectAttribute : Attribute
    {
        public object Id;
        public bool Optional;
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field)]
    public class InjectOptionalAttribute : Attribute
    {
    }

    // Marks a type to be left out of reflection baking; nothing is baked here.
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class NoReflectionBakingAttribute : Attribute
    {
    }
}
