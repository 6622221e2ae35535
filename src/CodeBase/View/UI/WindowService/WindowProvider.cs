/*
 * Loads the window-prefab table from Resources when initialized and hands out prefabs by type id.
 * GetWindow needs Initialize to have run first.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace CodeBase.View.UI.WindowService
{
    public class WindowProvider : IWindowProvider, IInitializable
    {
        private Dictionary<WindowTypeId, BaseWindow> _windowsById;

        public void Initialize()
        {
            var scriptableObject = Resources.Load<WindowsById>("Data/UI/WindowsById");
            _windowsById = scriptableObject.Windows;
        }

        public BaseWindow GetWindow(WindowTypeId id)
        {
            // An id that is not in the table gives null.
            _windowsById.TryGetValue(id, out var window);
            return window;
        }
    }
}
