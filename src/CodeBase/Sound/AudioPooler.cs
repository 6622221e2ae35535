namespace CodeBase.Sound
{
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// A fixed number of audio elements made on Awake; an element is free while its GameObject is
	/// inactive.
	/// </summary>
	public class AudioPooler : MonoBehaviour
	{
		public AudioSourceElement Prefab;
		public int Count = 10;

		private readonly List<AudioSourceElement> _elements = new List<AudioSourceElement>();

		private void Awake()
		{
			for (int i = 0; i < Count; i++)
			{
				AudioSourceElement element = Instantiate(Prefab, transform);
				element.gameObject.SetActive(false);
				_elements.Add(element);
			}
		}

		/// <summary>
		/// Returns null when every element is playing.
		/// </summary>
		public AudioSourceElement GetAvailablePooledObject()
		{
			foreach (AudioSourceElement element in _elements)
				if (!element.gameObject.activeSelf)
					return element;

			return null;
		}
	}
}
