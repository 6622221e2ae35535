/*
 * Exposes a settable Action<float> property holding a progress callback.
 */
using System;

namespace CodeBase.View.Components.VisualFx.MaterialFX
{
	public interface IProgress
	{
		Action<float> OnProgress { get; set; }
	}
}
