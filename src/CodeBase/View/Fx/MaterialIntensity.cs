/*
 * Gives a renderer its own material whose _Intensity value is interpolated between MinIntensity
 * and MaxIntensity by a 0..1 power, rewritten every LateUpdate. SetPower changes the power from
 * outside. Flash runs a two-step tween that briefly triples the power and then returns it, and
 * SetPower is locked out until that tween ends.
 */
using Common.Extensions;
using UnityEngine;

namespace CodeBase.View.Fx
{
    [RequireComponent(typeof(Renderer))]
    public class MaterialIntensity : MonoBehaviour
    {
        static readonly int IntensityHash = Shader.PropertyToID("_Intensity");
        public float MinIntensity;
        public float MaxIntensity;
        [Tooltip("Value 0..1")] public float IntensityPower;
        Material _material;
        bool _powerIsLocked;
        float _flashBase;
        int _flashTweenId;

        void Awake()
        {
            var renderer = GetComponent<Renderer>();
            // Copies the material so intensity changes affect only this renderer and not others
            // that share the original.
            _material = renderer.material = new Material(renderer.material);
        }

        void LateUpdate()
        {
            RefreshMaterial();
        }

        public void RefreshMaterial()
        {
            // Mathf.Lerp clamps its factor to 0..1, so a power above 1 during a flash still gives
            // at most MaxIntensity.
            _material.SetFloat(IntensityHash, Mathf.Lerp(MinIntensity, MaxIntensity, IntensityPower));
        }

        public void Flash()
        {
            // A flash that starts during another one cancels the running tween and reuses the
            // stored base rather than the raised current power, so repeated flashes do not
            // compound. Example: a base of 0.4 rises to 1.2 over 0.2 s, then falls back to 0.4
            // over 0.2 s.
            if (_powerIsLocked)
                LeanTween.cancel(gameObject, _flashTweenId);
            else
                _flashBase = IntensityPower;
            var cached = _flashBase;
            _powerIsLocked = true;
            _flashTweenId = LeanTween
                .value(gameObject, v => { IntensityPower = v; }, cached, cached * 3f, 0.2f)
                .setOnComplete(() =>
                {
                    // The callbacks check the GameObject first because it may have been destroyed
                    // while the tween ran.
                    if (!gameObject.IsDestroyedOrNull())
                        _flashTweenId = LeanTween
                            .value(gameObject, v => { IntensityPower = v; }, IntensityPower, cached, 0.2f)
                            .setOnComplete(() =>
                            {
                                if (!gameObject.IsDestroyedOrNull())
                                    _powerIsLocked = false;
                            }).uniqueId;
                }).uniqueId;
        }

        public void SetPower(float power)
        {
            if (!_powerIsLocked)
                IntensityPower = Mathf.Clamp(power, 0, 1);
        }

        void Reset()
        {
            // Unity calls Reset in the editor when the component is added or reset. The range is
            // derived from the shared material's current value; for example, 2 gives Min 1 and Max
            // 2.2.
            var defaultValue = GetComponent<Renderer>().sharedMaterial.GetFloat(IntensityHash);
            MinIntensity = defaultValue / 2;
            MaxIntensity = defaultValue * 1.1f;
        }
    }
}
