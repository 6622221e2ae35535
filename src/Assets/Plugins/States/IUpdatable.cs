/*
 * Opt-in per-frame and fixed-step hooks StateMachine forwards to the active state.
 */
namespace Assets.Plugins.States
{
    public interface IUpdatable
    {
        void Update();
    }

    public interface IFixedUpdatable
    {
        void FixedUpdate();
    }
}
