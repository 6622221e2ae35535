/*
 * Creates Entitas systems by generic type or by runtime Type, optionally with extra arguments; the
 * Type overloads require T to be a class.
 */
using System;
using Entitas;

namespace Infrastructure.Injection.Systems
{
    public interface ISystemFactory
    {
        T Create<T>() where T : ISystem;
        T Create<T>(params object[] args) where T : ISystem;
        T Create<T>(Type type) where T : class, ISystem;

        T Create<T>(Type type, params object[] args) where T : class, ISystem;
    }
}
