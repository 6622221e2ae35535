/*
 * Keeps the reference resolution of the listed CanvasScalers in step with the video settings. On
 * injection, it applies the current setting's size from a fixed table and subscribes to
 * Video.Updated so the size is reapplied whenever the setting changes. At start without settings,
 * it uses the main display's system size instead. On destroy, it unsubscribes.
 */
using System.Collections.Generic;
using Assets.CodeBase.View.Controllers;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Resolution = Settings.Resolution;

namespace Assets.CodeBase.View.UI
{
    public class CanvasScalerFitter : ControllerBase
    {
        public List<CanvasScaler> CanvasScalers;
        /// <summary>
        /// Only these three settings have sizes; passing any other Resolution value to
        /// SetCanvasResolution throws KeyNotFoundException from the indexer.
        /// </summary>
        private readonly Dictionary<Resolution, (int width, int height)> _resolutions = 
            new Dictionary<Resolution, (int width, int height)>()
        {
            [Resolution.HD] = (1280, 720),
            [Resolution.FullHD] = (1920, 1080),
            [Resolution.TwoK] = (2560, 1440)
        };
        private global::CodeBase.Settings.ISettings _settings;

        [Inject]
        public void Construct(global::CodeBase.Settings.ISettings settings)
        {
            _settings = settings;
            SetCanvasResolution(_settings.Video.Resolution);
            _settings.Video.Updated += VideoOnUpdated;
        }

        protected override void OnStart()
        {
            base.OnStart();
            //Если не инициализированы сеттинги, значит запуск из старт сцены
            if (_settings == null)
            {
                // The main display's systemWidth and systemHeight give the monitor's native
                // resolution, which becomes the reference size on this path.
                Display display = Display.main;
                SetCanvasResolution(display.systemWidth, display.systemHeight);
            }
        }

        protected override void OnDestroying()
        {
            base.OnDestroying();
            // The check is needed because Construct may not have run, in which case nothing was
            // subscribed.
            if (_settings != null)
                _settings.Video.Updated -= VideoOnUpdated;            
        }

        private void VideoOnUpdated()
        {
            SetCanvasResolution(_settings.Video.Resolution);
        }

        private void SetCanvasResolution(Resolution resolution)
        {
            SetCanvasResolution(_resolutions[resolution].width, _resolutions[resolution].height);
        }
        
        private void SetCanvasResolution(int width, int height)
        {
            Vector2 referenceResolution = new Vector2(width, height);
            // Every scaler gets the same size; for example, FullHD sets each referenceResolution
            // to (1920, 1080).
            foreach (CanvasScaler canvasScaler in CanvasScalers)
            {
                canvasScaler.referenceResolution = referenceResolution;
            }
        }
    }
}
