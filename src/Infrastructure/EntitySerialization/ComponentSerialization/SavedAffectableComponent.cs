/*
 * Saves an Affectable component as the Guid of the affectable it holds, plus its component type.
 */
using System;
using Assets.CodeBase.Gameplay.Mechanics;
using Gameplay.Components;

namespace Infrastructure.EntitySerialization.ComponentSerialization
{
	public class SavedAffectableComponent: SavedComponent
	{
		public Guid Id;

		public SavedAffectableComponent(Affectable component)
		{
			Id = component.Value.Id;
			ComponentType = component.GetType();
		}
	}
}
