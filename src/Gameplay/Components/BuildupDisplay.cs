/*
 * Unique component referencing a BuildupEffectsController, attached through AddBuildupDisplay or
 * ReplaceBuildupDisplay.
 */
using CodeBase.View.UI.BuildupEffects;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Components
{
  [Game][Unique] public class BuildupDisplay : IComponent { public BuildupEffectsController Value; }
}
