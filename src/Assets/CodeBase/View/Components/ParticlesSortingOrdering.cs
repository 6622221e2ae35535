/*
 * At Start, applies the configured sorting order to the renderer of this object's particle system.
 */
using UnityEngine;

namespace Assets.CodeBase.View.Components
{
	public class ParticlesSortingOrdering : MonoBehaviour
	{
		public int order;

		public void Start()
		{
			GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = order;
		}
	}
}
