/*
 * Forces one colour onto all active SpriteRenderers under this object, including its own, every
 * frame and in edit mode.
 */
using Assets.CodeBase.Common.Extensions;
using UnityEngine;

namespace Assets.CodeBase.View.Components
{
	[ExecuteInEditMode]
	public class MasterColor : MonoBehaviour
	{
		public Color Color = Color.white;

		private SpriteRenderer[] _children;

		private void OnEnable()
		{
			// Only renderers that are active when the object is enabled are cached; renderers
			// added later need a re-enable.
			_children = GetComponentsInChildren<SpriteRenderer>();
		}

		public void Update()
		{
			if (_children.IsNullOrEmpty())
				return;
			
			foreach (var child in _children)
			{
				if (child.color != Color)
					child.color = Color;
			}
		}
	}
}
