// Working replacement of Zenject's ModestTree helpers (written from the calls in src/): Assert.
using Zenject;

namespace ModestTree
{
    public static class Assert
    {
        public static void IsNull(object value)
        {
            if (value != null)
            {
                throw new ZenjectException("Assert hit! Expected null pointer but instead found '" + value + "'");
            }
        }

        public static void IsNotNull(object value)
        {
            if (value == null)
            {
                throw new ZenjectException("Assert hit! Found null pointer when value was expected");
            }
        }

        public static void IsNotNull(object value, string message)
        {
            if (value == null)
            {
                throw new ZenjectException("Assert hit! Found null pointer when value was expected. " + message);
            }
        }
    }
}
