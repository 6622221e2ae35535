/*
 * On Zenject initialization, points each listed canvas at the injected UI camera and puts it on
 * the UI sorting layer at order 50. PauseMenu and SettingsMenu are held only as references.
 */
using System.Collections.Generic;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.MainCamera;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.View.UI
{
    public class MenuRoot : ControllerBase, IInitializable
    {
        public List<Canvas> Canvases;
        public PauseMenu PauseMenu;
        public SettingsMenu SettingsMenu;
        private CameraController _cameras;

        [Inject]
        private void Construct(CameraController cameras)
        {
            _cameras = cameras;
        }

        public void Initialize()
        {
            foreach (Canvas canvas in Canvases)
            {
                canvas.worldCamera = _cameras.UICamera;
                canvas.sortingLayerName = "UI";
                // Canvases on the same layer with a lower order, such as the default 0, are drawn
                // beneath these.
                canvas.sortingOrder = 50;
            }
        }
    }
}
