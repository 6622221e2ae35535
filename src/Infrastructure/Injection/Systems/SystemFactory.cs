using System;
using Entitas;
using Zenject;

namespace Infrastructure.Injection.Systems
{
  /// <summary>
  /// Builds Entitas systems through the Zenject container so their constructor dependencies get
  /// injected.
  /// </summary>
  public class SystemFactory : ISystemFactory
  {
    private readonly DiContainer _container;

    public SystemFactory(DiContainer container)
    {
      _container = container;
    }

    public T Create<T>() where T : ISystem =>
      _container.Instantiate<T>();

    /// <summary>
    /// Returns null when the type is not assignable to T, because of the as cast.
    /// </summary>
    public T Create<T>(Type type) where T : class, ISystem =>
      _container.Instantiate(type) as T;

    public T Create<T>(Type type, params object[] args) where T : class, ISystem =>
      _container.Instantiate(type, args) as T;

    public T Create<T>(params object[] args) where T : ISystem =>
      _container.Instantiate<T>(args);
  }
}
