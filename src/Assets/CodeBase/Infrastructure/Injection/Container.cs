/*
 * Holds one reference of type T, which can be set directly or filled by resolving T from a given
 * Zenject container.
 */
using Zenject;

namespace Assets.CodeBase.Infrastructure.Injection
{
    public class Container<T> where T : class
    {
        private T _value;

        public T Value
        {
            get => _value;
            set => _value = value;
        }
        
        public void Resolve(DiContainer container) => 
            _value = container.Resolve<T>();
    }
}
