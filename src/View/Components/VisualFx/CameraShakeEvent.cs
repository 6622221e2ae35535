/*
 * Exposes the camera shake presets as public parameterless methods, marked as used implicitly,
 * that forward to an injected CameraController. Zenject supplies the controller through Construct,
 * so these methods must not run before injection. The one-shot methods map to named strengths and
 * directions. The earthquake methods start constant shaking by preset name, and
 * StopConstantShaking is the call that ends it.
 */
using Assets.CodeBase.View.Controllers.MainCamera;
using Gameplay.Dialogs.StageDialogs;
using JetBrains.Annotations;
using UnityEngine;
using Zenject;

namespace View.Components.VisualFx
{
    public class CameraShakeEvent : MonoBehaviour
    {
        private CameraController _cameras;

        [Inject]
        private void Construct(CameraController cameras)
        {
            _cameras = cameras;
        }
        
        #region Shake

        [UsedImplicitly]
        public void SuperStrongShake()
        {
            _cameras.SuperStrongShake();
        }

        [UsedImplicitly]
        public void StrongShake()
        {
            _cameras.StrongShake();
        }

        [UsedImplicitly]
        public void MediumShake()
        {
            // The medium strength maps to the controller's plain Shake.
            _cameras.Shake();
        }

        [UsedImplicitly]
        public void LightShake()
        {
            _cameras.LightShake();
        }

        [UsedImplicitly]
        public void UpShakeLight()
        {
            _cameras.UpShakeLight();
        }

        [UsedImplicitly]
        public void DownShakeLight()
        {
            _cameras.DownShakeLight();
        }

        [UsedImplicitly]
        public void StartEarthquakeSoftShake()
        {
            // The preset is passed as the name string that ConstantPresetName gives for the enum
            // value.
            _cameras.StartToShakeConstantly(ConstantShakingPreset.EarthquakeSoft.ConstantPresetName());
        }

        [UsedImplicitly]
        public void StartEarthquakeHardShake()
        {
            _cameras.StartToShakeConstantly(ConstantShakingPreset.EarthquakeHard.ConstantPresetName());
        }

        [UsedImplicitly]
        public void StopConstantShaking()
        {
            _cameras.StopConstantShaking();
        }

        #endregion
    }
}
