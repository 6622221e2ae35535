/*
 * Opens and closes windows by WindowTypeId, optionally passing a typed payload, can close any
 * window, answers whether one is open, and raises OnClosed carrying an id.
 */
using System;

namespace CodeBase.View.UI.WindowService
{
    public interface IWindowService
    {
        void Open(WindowTypeId window);
        void Close(WindowTypeId window);
        void Open<TPayload>(WindowTypeId window, TPayload payload);
        void CloseAny();
        bool IsOpened(WindowTypeId window);
        event Action<WindowTypeId> OnClosed;
    }
}
