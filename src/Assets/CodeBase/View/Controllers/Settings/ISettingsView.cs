/*
 * A settings view that is switched on with Enable and off with Disable.
 */
namespace Assets.CodeBase.View.Controllers.Settings
{
    public interface ISettingsView
    {
        void Enable();
        void Disable();
    }
}
