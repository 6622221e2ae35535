// Working replacement of Zenject (written from the calls in src/): Zenject.Internal.PreserveAttribute (a marker).
using System;

namespace Zenject.Internal
{
    [AttributeUsage(AttributeTargets.All)]
    public class PreserveAttribute : Attribute
    {
    }
}
