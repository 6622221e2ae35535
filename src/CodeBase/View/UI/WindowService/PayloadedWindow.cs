/*
 * A base for windows that WindowService can fill with a typed payload.
 */
namespace CodeBase.View.UI.WindowService
{
    public class PayloadedWindow<TPayload> : BaseWindow
    {
        public virtual void Set(TPayload payload){}
    }
}
