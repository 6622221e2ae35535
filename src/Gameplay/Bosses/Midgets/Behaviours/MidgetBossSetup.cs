/*
 * Holds inspector-set references for the midget boss: prefabs for the fireball, effects and blood
 * pool, a bubble trigger, plain and enhanced pike attack arrays, spot positions, a pool position
 * and the ability sequence graph. It contains no logic of its own.
 */
namespace Gameplay.Bosses.Midgets.Behaviours {
  using Assets.CodeBase.StaticData.Repositories.Extensions;
  using Assets.CodeBase.View.Components;
  using Assets.CodeBase.View.Controllers;
  using DirectedAttacks.Behaviors.Array;
  using UnityEngine;
  using Zenject;

  public class MidgetBossSetup : ControllerBase {
    public Projectiles.Views.Projectile FireballPref;
    public SpriteFX SacrificeFxPref;
    public SpriteFX AttackSpriteFxPref;
    public Trigger2dEventSender BubbleTrigger;
    public GameObject BloodPoolPref;
    public SpriteFX SummonFxPref;

    public DirectedAttackArray[] PikeAttacks;
    public DirectedAttackArray[] EnhancedPikeAttacks;
    public Transform[] SpotLocalPositions;
    public GameObject LegVesselsPrefab;
    public Transform PoolPosition;
    public Bosses.AbilityScenarios.Sequences.Nodes.AbilitySequenceGraph AbilitySequenceGraph;
  }
}
