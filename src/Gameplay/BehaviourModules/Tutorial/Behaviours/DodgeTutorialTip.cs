/*
 * Ends a dodge tutorial tip on the first of three events: the watched minion is killed, the dodge
 * spell is used DodgeUseLimit times, or a projectile is found in a box just left of the hero.
 * Construct caches the dodge group, the layer mask and the hero. OnEnabled measures the box and
 * subscribes, and Update checks the box each frame. OnDefeated unsubscribes, then fades the tip
 * and deactivates this object when the fade ends.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.View.Controllers.Hero;
using Entitas;
using Zenject;
using UnityEngine;

namespace Gameplay.BehaviourModules.Tutorial.Behaviours {
  public class DodgeTutorialTip : ControllerBase {
    public MinionController MinionController;
    public TutorialTip Tip;
    public float FadeTime = 0.3f;

    private int DodgeUseLimit = 2;
    private bool _activated;
    private int _dodgeUsed;
    private IGroup<GameEntity> _dodgeUsedGroup;

    private readonly Collider2D[] _hittables = new Collider2D[10];
    private int _projectileLayerFilter;
    private Vector2 _checkPosition;
    private Vector2 _checkSize;
    private HeroController _heroController;

    [Inject]
    public void Construct(GameContext context, HeroController heroController) {
      _dodgeUsedGroup = context.GetGroup(GameMatcher.DodgeSpellUsed);
      // NameToLayer gives a layer index, so shifting 1 by it turns that index into the bit mask
      // Physics2D expects.
      _projectileLayerFilter = 1 << LayerMask.NameToLayer("Hittable");
      _heroController = heroController;
    }

    private void OnDodgeUsed(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component) {
      // Counts each entity added to the DodgeSpellUsed group; with the limit of 2, the second use
      // ends the tip.
      if (++_dodgeUsed >= DodgeUseLimit) {
        OnDefeated();
      }
    }
    
    protected override void OnEnabled() {
      base.OnEnabled();

      Bounds bounds = _heroController.HitDetector.Hitbox.bounds;
      _checkSize = bounds.size;
      // The box has the hero's hitbox size and sits one hitbox width to its left: a centre of (10,
      // 2) and a size of (1, 2) give a box centred at (9, 2). It is measured once per enable and
      // does not follow the hero.
      _checkPosition = bounds.center.XY() - new Vector2(_checkSize.x, 0);
      
      MinionController.MonsterKilled += OnDefeated;
      _dodgeUsedGroup.OnEntityAdded += OnDodgeUsed;
    }

    public override void Update() {
      base.Update();
      
      // Fills at most the 10 slots of _hittables, so any further overlaps in that frame are not
      // examined.
      int overlaps = 
        Physics2D.OverlapBoxNonAlloc(_checkPosition, _checkSize, 0, _hittables, _projectileLayerFilter); 
      
      for (int i = 0; i < overlaps; i++) {
        if (_hittables[i].TryGetComponent<Projectiles.Views.Projectile>(out _)) {
          OnDefeated();
          return;
        }
      }
    }

    private void OnDefeated(MonsterKilledArgs args = null) {
      MinionController.MonsterKilled -= OnDefeated;
      _dodgeUsedGroup.OnEntityAdded -= OnDodgeUsed;
      
      Tip.Hide(FadeTime, 
        () => {
          gameObject.SetActive(false);
        });
    }

    protected override void OnDestroying() {
      MinionController.MonsterKilled -= OnDefeated;
      _dodgeUsedGroup.OnEntityAdded -= OnDodgeUsed;
    }
  }
}
