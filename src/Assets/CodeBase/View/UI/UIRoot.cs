/*
 * On Zenject initialization, gives each listed canvas the UI camera from the injected
 * CameraController and moves it onto the UI sorting layer. Each canvas keeps the sorting order it
 * already has.
 */
using System.Collections.Generic;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.MainCamera;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.View.UI
{
    public class UIRoot : ControllerBase, IInitializable
    {
        public List<Canvas> Canvases;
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
            }
        }
    }
}
