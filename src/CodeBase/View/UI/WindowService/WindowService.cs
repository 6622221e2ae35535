/*
 * Opens windows by instantiating the provider's prefab under WindowRoot and keeping each instance
 * in OpenedWindows. Payload windows are cast to PayloadedWindow<TPayload> and set before they are
 * tracked. Closing removes the first tracked window of a type and raises OnClosed. CloseAny closes
 * them all. Several windows of one type can be open at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers;
using UnityEngine;
using Zenject;
using Object = UnityEngine.Object;

namespace CodeBase.View.UI.WindowService
{
    public class WindowService : ControllerBase, IWindowService
    {
        public event Action<WindowTypeId> OnClosed;
        public Transform WindowRoot;
        public List<BaseWindow> OpenedWindows = new List<BaseWindow>(2);
        private IWindowProvider _provider;

        [Inject]
        private void Construct(IWindowProvider provider)
        {
            _provider = provider;
        }

        public void Open(WindowTypeId window)
        {
            OpenedWindows.Add(Injected.Instantiate(_provider.GetWindow(window), WindowRoot));
        }

        public void Open<TPayload>(WindowTypeId window, TPayload payload)
        {
            // If the cast fails, the error is logged and the new instance is not added to
            // OpenedWindows.
            if (Injected.Instantiate(_provider.GetWindow(window), WindowRoot) is PayloadedWindow<TPayload> w)
            {
                w.Set(payload);
                OpenedWindows.Add(w);
            }
            else
            {
                Debug.LogError($"Window {window} is not a PayloadedWindow<{typeof(TPayload)}>");
            }
        }

        public void Close(WindowTypeId window)
        {
            // First throws InvalidOperationException when no window of this type is open. When
            // there are duplicates, the one opened earliest is closed.
            var wind = OpenedWindows.First(x => x.Type == window);
            wind.Close();
            OpenedWindows.Remove(wind);
            OnClosed?.Invoke(window);
        }

        public void CloseAny()
        {
            // Iterates over a copy, because Close removes entries from OpenedWindows.
            foreach (var window in OpenedWindows.ToList())
            {
                Close(window.Type);
            }
        }

        public bool IsOpened(WindowTypeId window)
        {
            // Tells whether at least one tracked window of this type is open.
            for (var i = 0; i < OpenedWindows.Count; i++)
            {
                if (OpenedWindows[i].Type == window)
                {
                    return true;
                }
            }

            return false;
        }
        
    }
}
