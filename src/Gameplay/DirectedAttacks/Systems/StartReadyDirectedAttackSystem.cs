/*
 * Each frame, turns entities describing a ready directed attack into spawned DirectedAttack
 * objects. An entity qualifies once it has start, prefab, position, damage, impact setup and
 * producer components and no Delay. The producer's affectable id finds the owner; the prefab is
 * instantiated at the entity position under the producer's appearance, turned toward the impact
 * point, given its non-empty effect lists and then initialized, the order DirectedAttack needs.
 * The entity's game object is destroyed whether or not an owner was found.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Gameplay.DirectedAttacks.Behaviors;
using Gameplay.EffectProcessing;
using Zenject;

namespace Gameplay.DirectedAttacks.Systems
{
  public class StartReadyDirectedAttackSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly GameContext _game;
    private readonly CodeBase.View.Controllers.Hero.HeroController _hero;
    private readonly IGroup<GameEntity> _attacks;

    public StartReadyDirectedAttackSystem(GameContext game, CodeBase.View.Controllers.Hero.HeroController hero) : base(4)
    {
      _game = game;
      _hero = hero;
      _attacks = game.GetGroup(
        GameMatcher.AllOf(
            GameMatcher.DirectedAttackStart,
            GameMatcher.DirectedAttackPrefab,
            GameMatcher.WorldPosition, GameMatcher.Damage, 
            GameMatcher.ImpactSetup,
            GameMatcher.Producer)
          .NoneOf(GameMatcher.Delay));
    }

    public override void Execute()
    {
      // GetEntities fills Buffer with a copy of the group, so destroying objects inside the loop
      // leaves the iteration intact.
      foreach (var attack in _attacks.GetEntities(Buffer))
      {
        var owner = _game.GetEntityWithAffectableId(attack.Producer.Id);
        if (owner != null)
          Injected.Instantiate(attack.DirectedAttackPrefab, attack.WorldPosition, attack.Producer.Appearance.transform)
            .LookAt(attack.ImpactSetup.transform.position)
            .Do(x => x.SetEffects(attack.Effects), attack.hasEffects && !attack.Effects.IsNullOrEmpty())
            .Do(x => x.SetGuaranteedEffects(attack.GuaranteedEffects), attack.hasGuaranteedEffects && !attack.GuaranteedEffects.IsNullOrEmpty())
            .Initialize(owner, attack.Damage, _hero, attack.ImpactSetup.transform.position);
        UnityEngine.Object.Destroy(attack.GameObj);
      }
    }
  }
}
