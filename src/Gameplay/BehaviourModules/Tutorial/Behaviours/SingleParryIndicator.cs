/*
 * Shows pooled parry rings at given positions and returns each ring to the pool shortly after its
 * animation ends. Every shown ring is a key in _activeAnimations; its value is the delay that will
 * hide it, or null while the ring is still animating. When an animation ends, AfterAnimation
 * schedules Hide 0.08 seconds later, and Hide removes the ring and puts it back. While the player
 * is dead, every frame cancels and hides all rings.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common;
using CodeBase.Common;
using CodeBase.Gameplay.BehaviourModules.ParryIndication;
using Common;
using UnityEngine;

namespace Gameplay.BehaviourModules.Tutorial.Behaviours {
  public class SingleParryIndicator : ParryIndicator {
    public ParryIndicatorAnimation RingPrefab;
    private Dictionary<ParryIndicatorAnimation, DelayToken> _activeAnimations;
    private ObjectPool<ParryIndicatorAnimation> _ringsPool;

    protected override void OnAwake() {
      _ringsPool = new ObjectPool<ParryIndicatorAnimation>(
        () => PoolFactory.InitFromPrefab(RingPrefab, transform), 5, transform);
      _activeAnimations = new Dictionary<ParryIndicatorAnimation, DelayToken>();
    }

    public override void Update() {
      MasochismOrDumpCheck();
    }

    public override void Show(Vector3 position, float duration) {
      ParryIndicatorAnimation ring = _ringsPool.Get();
      // Takes x and y from the target but z from this indicator.
      ring.transform.position = new Vector3(position.x, position.y, transform.position.z);
      _activeAnimations.Add(ring, null);
      
      ring.StartAnimation(duration, AfterAnimation);
    }

    public virtual void CancelAll() {
      foreach (ParryIndicatorAnimation animationObject in _activeAnimations.Keys.ToList()) {
        animationObject.CancelAnimation();
        
        // Cancelling can run the ring's completion and so AfterAnimation, which schedules a hide.
        // Destroying that delay here leaves HideAll to return the ring at once.
        if (_activeAnimations.ContainsKey(animationObject))
          _activeAnimations[animationObject].SafeDestroy();
      }
    }

    public virtual void HideAll() {
      foreach (ParryIndicatorAnimation animationObject in _activeAnimations.Keys.ToList()) {
        Hide(animationObject);
      }
    }

    protected virtual void AfterAnimation(ParryIndicatorAnimation ring) {
      _activeAnimations[ring] = Delay.For(0.08f, () => Hide(ring));
    }

    protected virtual void Hide(ParryIndicatorAnimation parryAnimation) {
      _activeAnimations[parryAnimation] = null;
      _activeAnimations.Remove(parryAnimation);

      _ringsPool.Put(parryAnimation);
    }

    private void MasochismOrDumpCheck() {
      if (Player.IsDead) {
        CancelAll();
        HideAll();
      }
    }
  }
}
