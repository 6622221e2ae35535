/*
 * Makes the attached Light flicker by picking new random range and intensity values on a
 * fixed-step countdown.
 */
using UnityEngine;

[ExecuteAlways]
[RequireComponent(typeof(Light))]
public class LightJitter : MonoBehaviour
{
    public int FramesDelay;

    public float RangeFrom = 5;
    public float RangeTo = 10;

    public float IntensityFrom = 5;
    public float IntensityTo = 10;
    
    private Light _light;
    private int _frame;


    private void OnEnable()
    {
        if (_light == null) _light = GetComponent<Light>();
        // Turns the behaviour off when there is no Light, so FixedUpdate never runs with a null
        // light.
        if (_light == null) enabled = false;
    }

    private void FixedUpdate()
    {
        _frame += 1;
        // Counts fixed steps, not rendered frames. With FramesDelay = 2, the counter returns at 1
        // and 2, applies at 3, then resets, so new values appear every third step.
        if (_frame <= FramesDelay) return;

        // One shared t keeps range and intensity moving together: t = 0.5 gives range 7.5 and
        // intensity 7.5 with the defaults.
        float t = Random.Range(0f, 1f);

        _light.range = Mathf.Lerp(RangeFrom, RangeTo, t);
        _light.intensity = Mathf.Lerp(IntensityFrom, IntensityTo, t);

        _frame = 0;
    }
}
