/*
 * Asset pairing a vibration type with a sequence of steps, each giving left and right motor speeds
 * and a duration. InputService loads all of them and keys them by type.
 */
using System;
using UnityEngine;

namespace Infrastructure.InputService
{
  [CreateAssetMenu(menuName = "Input/VibrationPreset", fileName = "Vibrate")]
  public class VibrationPreset : ScriptableObject
  {
    public VibrationType Type;
    public Vibration[] VibrationScenario = Array.Empty<Vibration>();
  }

  [Serializable]
  public class Vibration
  {
    public float LeftMotor = 0.2f;
    public float RightMotor = 0.2f;
    public float Time = 0.2f;
  }
}
