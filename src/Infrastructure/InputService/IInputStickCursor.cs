/*
 * Switches the stick-driven cursor between StickCursorMode values.
 */
namespace Infrastructure.InputService
{
    public interface IInputStickCursor
    {
        void SetMode(StickCursorMode mode);
    }
}
