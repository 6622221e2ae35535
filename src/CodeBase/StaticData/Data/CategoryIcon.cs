/*
 * Pairs an effect category with the sprite shown for it.
 */
namespace CodeBase.StaticData.Data
{
	using System;
	using Repositories.Effects;
	using UnityEngine;

	[Serializable]
	public class CategoryIcon
	{
		public EffectCategory Category;
		public Sprite Icon;
	}
}
