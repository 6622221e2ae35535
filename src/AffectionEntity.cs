/*
 * Gives the affection entity boolean flags, each true exactly when a marker component sits at its
 * AffectionComponentsLookup index. Reading a flag calls HasComponent. Setting it adds or removes
 * the component only when the new value differs from the current one, so repeated sets do nothing
 * and never reach Entitas's exceptions for adding a present component or removing an absent one.
 * An add takes an instance from that index's component pool if the pool holds any, and otherwise
 * uses one static instance per flag type, declared at the end and shared by every entity that
 * falls back to it.
 */
using Gameplay.EffectProcessing.Affection;
using static Gameplay.EffectProcessing.Common.EffectComponents;
public sealed partial class AffectionEntity {
     /// <summary>
     /// Example: setting isAnimationStop to true on an entity without the component adds it and
     /// raises one added event. Setting true again compares equal and does nothing, and setting
     /// false then removes it.
     /// </summary>
     public bool isAnimationStop {
          get { return HasComponent(AffectionComponentsLookup.AnimationStop); }
          set {
               // This comparison keeps the setter idempotent; without it a second true would call
               // AddComponent on an existing component and throw.
               if (value != isAnimationStop) {
                    var index = AffectionComponentsLookup.AnimationStop;
                    if (value) {
                         // Entitas pushes each removed component back into the pool for its index,
                         // so an instance removed from this or another entity is reused here
                         // before the static fallback.
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : animationStopComponent;

                         AddComponent(index, component);
                    } else {
                         // Removal returns the instance, possibly the shared static one, to the
                         // pool, which is why a later Pop can hand out that same static object.
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// AppliedEffect follows the same pattern. Flipping it changes what HasComponent reports at
     /// that index immediately, so groups matching the index see the entity join or leave.
     /// </summary>
     public bool isAppliedEffect {
          get { return HasComponent(AffectionComponentsLookup.AppliedEffect); }
          set {
               if (value != isAppliedEffect) {
                    var index = AffectionComponentsLookup.AppliedEffect;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : appliedEffectComponent;

                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// BlowUpIfLethal is a plain presence flag; setting false on an entity that never had it does
     /// nothing rather than failing.
     /// </summary>
     public bool isBlowUpIfLethal {
          get { return HasComponent(AffectionComponentsLookup.BlowUpIfLethal); }
          set {
               if (value != isBlowUpIfLethal) {
                    var index = AffectionComponentsLookup.BlowUpIfLethal;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : blowUpIfLethalComponent;

                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// Destructed is read only through HasComponent. This setter does not destroy the entity; it
     /// only adds or removes the marker.
     /// </summary>
     public bool isDestructed {
          get { return HasComponent(AffectionComponentsLookup.Destructed); }
          set {
               if (value != isDestructed) {
                    var index = AffectionComponentsLookup.Destructed;
                    // This branch runs only when the component is absent, so AddComponent here
                    // cannot hit the duplicate-component exception.
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : destructedComponent;

                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// EffectDamage is independent of the DamageDealt component in the other part of this class;
     /// either can be present without the other.
     /// </summary>
     public bool isEffectDamage {
          get { return HasComponent(AffectionComponentsLookup.EffectDamage); }
          set {
               if (value != isEffectDamage) {
                    var index = AffectionComponentsLookup.EffectDamage;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : effectDamageComponent;

                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// Setting isEffectImmune true twice leaves one component on the entity; flags never stack or
     /// count.
     /// </summary>
     public bool isEffectImmune {
          get { return HasComponent(AffectionComponentsLookup.EffectImmune); }
          set {
               if (value != isEffectImmune) {
                    var index = AffectionComponentsLookup.EffectImmune;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : effectImmuneComponent;

                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// Electric toggles in the same add-or-remove way; no value is attached, so the flag carries
     /// only presence.
     /// </summary>
     public bool isElectric {
          get { return HasComponent(AffectionComponentsLookup.Electric); }
          set {
               if (value != isElectric) {
                    var index = AffectionComponentsLookup.Electric;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : electricComponent;

                         AddComponent(index, component);
                    } else {
                         // Removing raises the removed event for the Electric index and returns
                         // the instance to its pool.
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// Immortality and Invulnerable are separate flags at separate indices, so turning one on
     /// leaves the other unchanged.
     /// </summary>
     public bool isImmortality {
          get { return HasComponent(AffectionComponentsLookup.Immortality); }
          set {
               if (value != isImmortality) {
                    var index = AffectionComponentsLookup.Immortality;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : immortalityComponent;

                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// ImmunityIgnored and EffectImmune are stored independently, so both may be true on the same
     /// entity at once.
     /// </summary>
     public bool isImmunityIgnored {
          get { return HasComponent(AffectionComponentsLookup.ImmunityIgnored); }
          set {
               if (value != isImmunityIgnored) {
                    var index = AffectionComponentsLookup.ImmunityIgnored;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : immunityIgnoredComponent;

                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// isInvulnerable has no link to the Target or Producer components; it only reflects the
     /// marker on this affection entity.
     /// </summary>
     public bool isInvulnerable {
          get { return HasComponent(AffectionComponentsLookup.Invulnerable); }
          set {
               if (value != isInvulnerable) {
                    var index = AffectionComponentsLookup.Invulnerable;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : invulnerableComponent;

                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// MutedSounds is separate from SoundFxPath; setting it neither clears nor checks the stored
     /// path.
     /// </summary>
     public bool isMutedSounds {
          get { return HasComponent(AffectionComponentsLookup.MutedSounds); }
          set {
               if (value != isMutedSounds) {
                    var index = AffectionComponentsLookup.MutedSounds;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : mutedSoundsComponent;

                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// ParryHint uses the same pool-then-static fallback. Which instance is chosen does not change
     /// what HasComponent reports.
     /// </summary>
     public bool isParryHint {
          get { return HasComponent(AffectionComponentsLookup.ParryHint); }
          set {
               if (value != isParryHint) {
                    var index = AffectionComponentsLookup.ParryHint;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : parryHintComponent;

                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// isPercentage only marks the entity. The EffectValue float is stored separately on it and is
     /// not rescaled when this flag flips.
     /// </summary>
     public bool isPercentage {
          get { return HasComponent(AffectionComponentsLookup.Percentage); }
          set {
               if (value != isPercentage) {
                    var index = AffectionComponentsLookup.Percentage;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : percentageComponent;

                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// Setting isProcessingFinished to false removes the marker, after which it can be set again;
     /// each true that follows a false raises a fresh added event.
     /// </summary>
     public bool isProcessingFinished {
          get { return HasComponent(AffectionComponentsLookup.ProcessingFinished); }
          set {
               if (value != isProcessingFinished) {
                    var index = AffectionComponentsLookup.ProcessingFinished;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : processingFinishedComponent;

                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// Pure follows the same guard. A pooled Pure instance and the static one are interchangeable
     /// here, since only presence is tested.
     /// </summary>
     public bool isPure {
          get { return HasComponent(AffectionComponentsLookup.Pure); }
          set {
               if (value != isPure) {
                    var index = AffectionComponentsLookup.Pure;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : pureComponent;

                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// RequestStatRecalculate is only a marker: setting it recalculates nothing by itself, and the
     /// component stays on the entity until the flag is set false.
     /// </summary>
     public bool isRequestStatRecalculate {
          get { return HasComponent(AffectionComponentsLookup.RequestStatRecalculate); }
          set {
               if (value != isRequestStatRecalculate) {
                    var index = AffectionComponentsLookup.RequestStatRecalculate;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : requestStatRecalculateComponent;

                         // The added event for this index is raised inside AddComponent, before
                         // the setter returns.
                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// SetBonus is a presence flag with no value, so two different bonuses cannot be told apart by
     /// this flag alone.
     /// </summary>
     public bool isSetBonus {
          get { return HasComponent(AffectionComponentsLookup.SetBonus); }
          set {
               if (value != isSetBonus) {
                    var index = AffectionComponentsLookup.SetBonus;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : setBonusComponent;

                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// Silence and Stun are distinct markers, so an entity can carry either, both or neither.
     /// </summary>
     public bool isSilence {
          get { return HasComponent(AffectionComponentsLookup.Silence); }
          set {
               if (value != isSilence) {
                    var index = AffectionComponentsLookup.Silence;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : silenceComponent;

                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// The property keeps the spelling Supressed, which the component type and the lookup entry
     /// also use.
     /// </summary>
     public bool isSpawningNewSupressed {
          get { return HasComponent(AffectionComponentsLookup.SpawningNewSupressed); }
          set {
               if (value != isSpawningNewSupressed) {
                    var index = AffectionComponentsLookup.SpawningNewSupressed;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : spawningNewSupressedComponent;

                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// Stun toggles like Silence. Setting isStun false removes the marker at once; this setter has
     /// no timing of its own.
     /// </summary>
     public bool isStun {
          get { return HasComponent(AffectionComponentsLookup.Stun); }
          set {
               if (value != isStun) {
                    var index = AffectionComponentsLookup.Stun;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : stunComponent;

                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// Unique marks only this entity; the setter does not check whether another entity already
     /// carries the marker.
     /// </summary>
     public bool isUnique {
          get { return HasComponent(AffectionComponentsLookup.Unique); }
          set {
               if (value != isUnique) {
                    var index = AffectionComponentsLookup.Unique;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         // If the pool for Unique is empty, the shared uniqueComponent is
                         // attached, so several entities can hold the very same object.
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : uniqueComponent;

                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// ValueHidden works like the rest: false on a missing component and true on a present one
     /// both leave the entity unchanged.
     /// </summary>
     public bool isValueHidden {
          get { return HasComponent(AffectionComponentsLookup.ValueHidden); }
          set {
               if (value != isValueHidden) {
                    var index = AffectionComponentsLookup.ValueHidden;
                    if (value) {
                         var componentPool = GetComponentPool(index);
                         var component = componentPool.Count > 0
                              ? componentPool.Pop()
                              : valueHiddenComponent;

                         AddComponent(index, component);
                    } else {
                         RemoveComponent(index);
                    }
               }
          }
     }

     /// <summary>
     /// One instance per flag type, created once for the whole program. Any number of entities may
     /// hold the same object at once, so any field ever set on it would be seen by all of them.
     /// </summary>
     static readonly AnimationStop animationStopComponent = new AnimationStop();
     static readonly AppliedEffect appliedEffectComponent = new AppliedEffect();
     static readonly BlowUpIfLethal blowUpIfLethalComponent = new BlowUpIfLethal();
     static readonly Destructed destructedComponent = new Destructed();
     static readonly EffectDamage effectDamageComponent = new EffectDamage();
     static readonly EffectImmune effectImmuneComponent = new EffectImmune();
     static readonly Electric electricComponent = new Electric();
     static readonly Immortality immortalityComponent = new Immortality();
     static readonly ImmunityIgnored immunityIgnoredComponent = new ImmunityIgnored();
     static readonly Invulnerable invulnerableComponent = new Invulnerable();
     static readonly MutedSounds mutedSoundsComponent = new MutedSounds();
     static readonly ParryHint parryHintComponent = new ParryHint();
     static readonly Percentage percentageComponent = new Percentage();
     static readonly ProcessingFinished processingFinishedComponent = new ProcessingFinished();
     static readonly Pure pureComponent = new Pure();
     static readonly RequestStatRecalculate requestStatRecalculateComponent = new RequestStatRecalculate();
     static readonly SetBonus setBonusComponent = new SetBonus();
     static readonly Silence silenceComponent = new Silence();
     /// <summary>
     /// The field type keeps the Supressed spelling of the component class.
     /// </summary>
     static readonly SpawningNewSupressed spawningNewSupressedComponent = new SpawningNewSupressed();
     static readonly Stun stunComponent = new Stun();
     static readonly Unique uniqueComponent = new Unique();
     /// <summary>
     /// Being static readonly, these references cannot be reassigned. Each object can still end up
     /// in a component pool after removal and be handed out again by Pop.
     /// </summary>
     static readonly ValueHidden valueHiddenComponent = new ValueHidden();
}
