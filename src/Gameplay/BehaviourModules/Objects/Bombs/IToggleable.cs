/*
 * IActivatable only activates; IToggleable adds deactivation and a query for the current state.
 */
namespace Gameplay.BehaviourModules.Objects.Bombs
{
    public interface IActivatable
    {
        void Activate();
    }

    public interface IToggleable : IActivatable
    {
        void Deactivate();
        bool IsActivated();
    }
}
