using Sirenix.OdinInspector;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
  /// <summary>
  /// Contains the data that defines a layer for constant shaking.
  /// </summary>
  [System.Serializable]
  public struct ConstantShakeLayer
	{
		/// <summary>
		/// The noise frequency.
		/// </summary>
		[MinMaxSlider(.001f, 10f)] public Vector2 Frequency;


		/// <summary>
		/// The horizontal shake amplitude.
		/// </summary>
		[Range(0f, 100f)] public float AmplitudeHorizontal;

		/// <summary>
		/// The vertical shake amplitude.
		/// </summary>
		[Range(0f, 100f)]public float AmplitudeVertical;

		/// <summary>
		/// The depth shake amplitude
		/// </summary>
		[Range(0f, 100f)] public float AmplitudeDepth;
  }
}
