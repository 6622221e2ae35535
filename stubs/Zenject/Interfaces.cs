// Working replacement of Zenject (written from the calls in src/): lifecycle and factory interfaces.
namespace Zenject
{
    public interface IInitializable
    {
        void Initialize();
    }

    public interface ITickable
    {
        void Tick();
    }

    public interface IFixedTickable
    {
        void FixedTick();
    }

    public interface IFactory<TValue>
    {
        TValue Create();
    }
}
