using System;
using Entitas;
using Zenject;

namespace Infrastructure.Injection.Systems
{
  /// <summary>
  /// Builds Entitas systems through the Zenject container so their constructor dependencies get
  /// injected: the location's container while one is loaded, so systems see the scene's bindings.
  /// </summary>
  public class SystemFactory : ISystemFactory
  {
    private readonly DiContainer _projectContainer;

    private DiContainer Container => Assets.CodeBase.Infrastructure.Injected.Container ?? _projectContainer;

    public SystemFactory(DiContainer container)
    {
      _projectContainer = container;
    }

    public T Create<T>() where T : ISystem =>
      Container.Instantiate<T>();

    /// <summary>
    /// Returns null when the type is not assignable to T, because of the as cast.
    /// </summary>
    public T Create<T>(Type type) where T : class, ISystem =>
      Container.Instantiate(type) as T;

    public T Create<T>(Type type, params object[] args) where T : class, ISystem =>
      Container.Instantiate(type, args) as T;

    public T Create<T>(params object[] args) where T : ISystem =>
      Container.Instantiate<T>(args);
  }
}
