/*
 * Base of every state: Exit runs when the machine leaves it.
 */
namespace Assets.Plugins.States
{
    public interface IExitable
    {
        void Exit();
    }
}
