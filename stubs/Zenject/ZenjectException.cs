// Working replacement of Zenject (written from the calls in src/): the error thrown by the container.
using System;

namespace Zenject
{
    public class ZenjectException : Exception
    {
        public ZenjectException(string message) : base(message)
        {
        }
    }
}
