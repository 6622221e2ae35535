/*
 * A state whose Enter takes one argument passed through by StateMachine.
 */
namespace Assets.Plugins.States
{
    public interface IPayloadedState<TPayload> : IExitable
    {
        void Enter(TPayload payload);
    }
}
