/*
 * Returns the BaseWindow instance that matches a given WindowTypeId value.
 */
namespace CodeBase.View.UI.WindowService
{
    public interface IWindowProvider
    {
        BaseWindow GetWindow(WindowTypeId id);
    }
}
