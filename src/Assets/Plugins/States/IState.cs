/*
 * A state entered without arguments through StateMachine.Enter.
 */
namespace Assets.Plugins.States
{
    public interface IState : IExitable
    {
        void Enter();
    }
}
