/*
 * Value calls the container's Resolve on every read. Value has nothing to call until With has run.
 */
using System;

namespace Infrastructure.Injection
{
  public class LazyResolve<T> where T : class
  {
    private Func<T> _resolve;
    public T Value => _resolve.Invoke();

    public void With(Zenject.DiContainer container) => _resolve = container.Resolve<T>;
  }
}
