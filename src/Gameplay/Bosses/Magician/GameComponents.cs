/*
 * Entitas components for the magician boss, split between the game and boss contexts.
 */
namespace Gameplay.Bosses.Magician {
  using Entitas;

  [Game] public class MagicianBoss : IComponent { }

  [Boss] public class InvisibleShapeRoute : IComponent { public CodeBase.Gameplay.Common.Behaviours.MovingOnRoute Value; }
  [Boss] public class InvisibleShape : IComponent { public Bosses.Magician.Behaviours.MagicianInvisibleShape Value; }

  [Boss] public class DisappearAbility : IComponent { }
  [Boss] public class AppearRequest : IComponent { }
  /// <summary>
  /// Adding or removing this flag on the boss triggers the start or stop of the invisible shape
  /// route.
  /// </summary>
  [Game] public class Disappeared : IComponent { }

  [Boss] public class StartCast : IComponent { }
  [Boss] public class EndCast : IComponent { }
}
