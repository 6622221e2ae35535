// Stand-in for the engine's AOT.MonoPInvokeCallbackAttribute: marks native callbacks, does nothing else.
using System;

namespace AOT
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
