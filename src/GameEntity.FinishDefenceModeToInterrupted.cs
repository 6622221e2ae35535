/*
 * Gives GameEntity typed access to a run of Entitas components, in two shapes. Flag components
 * carry no data, so their presence is the value: each `is…` property adds or removes one instance
 * and its getter only asks whether the component is there. Value components wrap a single field
 * and get a getter, a `has…` check and Add, Replace and Remove methods. Every mutator goes through
 * the entity's component index from GameComponentsLookup, so systems and groups watching that
 * index see the change as an Entitas add, replace or remove event. The listener component also has
 * helpers that grow or shrink its list in place.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Common.ToStrings.Abstract;
using Gameplay.Bosses;
using Gameplay.Components;
using CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero;
using Common.Timers.Delays;
using Gameplay.DirectedAttacks;
using Gameplay.DirectedAttacks.Behaviors;
using Gameplay.DirectedAttacks.Systems;
using Assets.CodeBase.View.Controllers.Locations;
using CodeBase.View.Controllers.Hero.Death;
using Abstract;
using UnityEngine;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using Gameplay.Combat.Attacks;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.Spellcast;

public sealed partial class GameEntity {

	/// <summary>
	/// A flag has no fields, so true means the component is attached and false means it is absent.
	/// </summary>
	public bool isFinishDefenceMode {
		get { return HasComponent(GameComponentsLookup.FinishDefenceMode); }
		set {
			// Setting the value it already has does nothing; without this guard a second `true`
			// would hit AddComponent on an attached component and throw, and a second `false`
			// would make RemoveComponent throw.
			if (value != isFinishDefenceMode) {
				var index = GameComponentsLookup.FinishDefenceMode;
				if (value) {
					// Entitas pushes removed components onto this per-index pool, so turning a
					// flag off and on again reuses the same instance; only an empty pool falls
					// back to finishDefenceModeComponent.
					var componentPool = GetComponentPool(index);
					var component = componentPool.Count > 0
							? componentPool.Pop()
							: finishDefenceModeComponent;

					// Attaching raises the entity's component-added event, which is what groups
					// matching this flag react to.
					AddComponent(index, component);
				} else {
					// Removal returns the instance to the pool read above, ready for the next
					// `true`.
					RemoveComponent(index);
				}
			}
		}
	}

	/// <summary>
	/// Same add-or-remove flag scheme as above, keyed on the FirstHeroBoss index, with
	/// firstHeroBossComponent as the fallback instance.
	/// </summary>
	public bool isFirstHeroBoss {
		get { return HasComponent(GameComponentsLookup.FirstHeroBoss); }
		set {
			if (value != isFirstHeroBoss) {
				var index = GameComponentsLookup.FirstHeroBoss;
				if (value) {
					var componentPool = GetComponentPool(index);
					var component = componentPool.Count > 0
							? componentPool.Pop()
							: firstHeroBossComponent;

					AddComponent(index, component);
				} else {
					RemoveComponent(index);
				}
			}
		}
	}

	/// <summary>
	/// Toggling follows the pool-then-fallback order above; reading it never creates or removes
	/// anything.
	/// </summary>
	public bool isFollowingPlayer {
		get { return HasComponent(GameComponentsLookup.FollowingPlayer); }
		set {
			if (value != isFollowingPlayer) {
				var index = GameComponentsLookup.FollowingPlayer;
				if (value) {
					var componentPool = GetComponentPool(index);
					var component = componentPool.Count > 0
							? componentPool.Pop()
							: followingPlayerComponent;

					AddComponent(index, component);
				} else {
					RemoveComponent(index);
				}
			}
		}
	}

	/// <summary>
	/// Entitas GetComponent throws when the component is missing, so check hasFollowingZone before
	/// reading either this or FollowingZone.
	/// </summary>
	public FollowingZone followingZone { get { return (FollowingZone)GetComponent(GameComponentsLookup.FollowingZone); } }
	/// <summary>
	/// Unwraps the stored FollowZone so callers need not cast the component themselves.
	/// </summary>
	public FollowZone FollowingZone { get { return followingZone.Value; } }
	public bool hasFollowingZone { get { return HasComponent(GameComponentsLookup.FollowingZone); } }

	/// <summary>
	/// AddComponent throws if a FollowingZone is already attached; call ReplaceFollowingZone when
	/// the entity may have one.
	/// </summary>
	public GameEntity AddFollowingZone(FollowZone newValue) {
		var index = GameComponentsLookup.FollowingZone;
		// CreateComponent pops a pooled FollowingZone for this index when one exists and only
		// constructs a new one otherwise, so Value must always be written before attaching.
		var component = (FollowingZone)CreateComponent(index, typeof(FollowingZone));
		component.Value = newValue;
		AddComponent(index, component);
		return this;
	}

	/// <summary>
	/// Unlike Add, this also works when the component is missing: it attaches it. When one is
	/// present the old instance goes back to the pool and a replaced event fires.
	/// </summary>
	public GameEntity ReplaceFollowingZone(FollowZone newValue) {
		var index = GameComponentsLookup.FollowingZone;
		var component = (FollowingZone)CreateComponent(index, typeof(FollowingZone));
		component.Value = newValue;
		ReplaceComponent(index, component);
		return this;
	}

	/// <summary>
	/// Throws if no FollowingZone is attached; returns the entity so calls can be chained.
	/// </summary>
	public GameEntity RemoveFollowingZone() {
		RemoveComponent(GameComponentsLookup.FollowingZone);
		return this;
	}

	/// <summary>
	/// Holds one HpPhaseCondition; the getter below throws through GetComponent when the entity
	/// lacks it.
	/// </summary>
	public FourthPhaseHpCondition fourthPhaseHpCondition { get { return (FourthPhaseHpCondition)GetComponent(GameComponentsLookup.FourthPhaseHpCondition); } }
	public Gameplay.Bosses.PhaseConditions.HpPhaseCondition FourthPhaseHpCondition { get { return fourthPhaseHpCondition.Value; } }
	public bool hasFourthPhaseHpCondition { get { return HasComponent(GameComponentsLookup.FourthPhaseHpCondition); } }

	/// <summary>
	/// Fails on an entity that already has this component; use the Replace variant to overwrite.
	/// </summary>
	public GameEntity AddFourthPhaseHpCondition(Gameplay.Bosses.PhaseConditions.HpPhaseCondition newValue) {
		var index = GameComponentsLookup.FourthPhaseHpCondition;
		var component = (FourthPhaseHpCondition)CreateComponent(index, typeof(FourthPhaseHpCondition));
		component.Value = newValue;
		AddComponent(index, component);
		return this;
	}

	/// <summary>
	/// Adds the component if absent or swaps in a fresh instance if present; either way listeners
	/// on this index are notified.
	/// </summary>
	public GameEntity ReplaceFourthPhaseHpCondition(Gameplay.Bosses.PhaseConditions.HpPhaseCondition newValue) {
		var index = GameComponentsLookup.FourthPhaseHpCondition;
		var component = (FourthPhaseHpCondition)CreateComponent(index, typeof(FourthPhaseHpCondition));
		component.Value = newValue;
		ReplaceComponent(index, component);
		return this;
	}

	public GameEntity RemoveFourthPhaseHpCondition() {
		RemoveComponent(GameComponentsLookup.FourthPhaseHpCondition);
		return this;
	}

	/// <summary>
	/// Stores a plain int frame count; nothing here clamps it, so zero and negative values are
	/// stored as given.
	/// </summary>
	public FrameDelayComponent frameDelay { get { return (FrameDelayComponent)GetComponent(GameComponentsLookup.FrameDelay); } }
	public int FrameDelay { get { return frameDelay.Value; } }
	public bool hasFrameDelay { get { return HasComponent(GameComponentsLookup.FrameDelay); } }

	/// <summary>
	/// The component instance may be recycled, so the assignment below overwrites whatever count a
	/// previous owner left in it.
	/// </summary>
	public GameEntity AddFrameDelay(int newValue) {
		var index = GameComponentsLookup.FrameDelay;
		var component = (FrameDelayComponent)CreateComponent(index, typeof(FrameDelayComponent));
		component.Value = newValue;
		AddComponent(index, component);
		return this;
	}

	/// <summary>
	/// Changing the count goes through Replace so that systems reacting to FrameDelay changes see a
	/// replaced event rather than a silent field write.
	/// </summary>
	public GameEntity ReplaceFrameDelay(int newValue) {
		var index = GameComponentsLookup.FrameDelay;
		var component = (FrameDelayComponent)CreateComponent(index, typeof(FrameDelayComponent));
		component.Value = newValue;
		ReplaceComponent(index, component);
		return this;
	}

	public GameEntity RemoveFrameDelay() {
		RemoveComponent(GameComponentsLookup.FrameDelay);
		return this;
	}

	/// <summary>
	/// The int property shares its name with the component class; inside the cast the name resolves
	/// to the type, and FrontOrder on an entity returns the stored number.
	/// </summary>
	public FrontOrder frontOrder { get { return (FrontOrder)GetComponent(GameComponentsLookup.FrontOrder); } }
	public int FrontOrder { get { return frontOrder.Value; } }
	public bool hasFrontOrder { get { return HasComponent(GameComponentsLookup.FrontOrder); } }

	/// <summary>
	/// Throws if the entity already has a FrontOrder; otherwise attaches a pooled or new instance
	/// holding newValue.
	/// </summary>
	public GameEntity AddFrontOrder(int newValue) {
		var index = GameComponentsLookup.FrontOrder;
		var component = (FrontOrder)CreateComponent(index, typeof(FrontOrder));
		component.Value = newValue;
		AddComponent(index, component);
		return this;
	}

	/// <summary>
	/// Use this to update the number on an entity that may already carry one; it never throws for a
	/// missing component.
	/// </summary>
	public GameEntity ReplaceFrontOrder(int newValue) {
		var index = GameComponentsLookup.FrontOrder;
		var component = (FrontOrder)CreateComponent(index, typeof(FrontOrder));
		component.Value = newValue;
		ReplaceComponent(index, component);
		return this;
	}

	public GameEntity RemoveFrontOrder() {
		RemoveComponent(GameComponentsLookup.FrontOrder);
		return this;
	}

	/// <summary>
	/// Stores an IFrontOrderable reference, not a copy, so changes made to that object show through
	/// this component.
	/// </summary>
	public FrontOrderable frontOrderable { get { return (FrontOrderable)GetComponent(GameComponentsLookup.FrontOrderable); } }
	public IFrontOrderable FrontOrderable { get { return frontOrderable.Value; } }
	public bool hasFrontOrderable { get { return HasComponent(GameComponentsLookup.FrontOrderable); } }

	/// <summary>
	/// Attaches the wrapper around the given object; passing null is not rejected here.
	/// </summary>
	public GameEntity AddFrontOrderable(IFrontOrderable newValue) {
		var index = GameComponentsLookup.FrontOrderable;
		var component = (FrontOrderable)CreateComponent(index, typeof(FrontOrderable));
		component.Value = newValue;
		AddComponent(index, component);
		return this;
	}

	public GameEntity ReplaceFrontOrderable(IFrontOrderable newValue) {
		var index = GameComponentsLookup.FrontOrderable;
		var component = (FrontOrderable)CreateComponent(index, typeof(FrontOrderable));
		component.Value = newValue;
		ReplaceComponent(index, component);
		return this;
	}

	public GameEntity RemoveFrontOrderable() {
		RemoveComponent(GameComponentsLookup.FrontOrderable);
		return this;
	}

	/// <summary>
	/// Wraps a DeathAnimator reference; reading FullscreenDeathFx on an entity without the
	/// component throws.
	/// </summary>
	public FullscreenDeathFx fullscreenDeathFx { get { return (FullscreenDeathFx)GetComponent(GameComponentsLookup.FullscreenDeathFx); } }
	public DeathAnimator FullscreenDeathFx { get { return fullscreenDeathFx.Value; } }
	public bool hasFullscreenDeathFx { get { return HasComponent(GameComponentsLookup.FullscreenDeathFx); } }

	/// <summary>
	/// Adding twice throws, so code that may run more than once should use
	/// ReplaceFullscreenDeathFx.
	/// </summary>
	public GameEntity AddFullscreenDeathFx(DeathAnimator newValue) {
		var index = GameComponentsLookup.FullscreenDeathFx;
		var component = (FullscreenDeathFx)CreateComponent(index, typeof(FullscreenDeathFx));
		component.Value = newValue;
		AddComponent(index, component);
		return this;
	}

	public GameEntity ReplaceFullscreenDeathFx(DeathAnimator newValue) {
		var index = GameComponentsLookup.FullscreenDeathFx;
		var component = (FullscreenDeathFx)CreateComponent(index, typeof(FullscreenDeathFx));
		component.Value = newValue;
		ReplaceComponent(index, component);
		return this;
	}

	public GameEntity RemoveFullscreenDeathFx() {
		RemoveComponent(GameComponentsLookup.FullscreenDeathFx);
		return this;
	}

	/// <summary>
	/// Presence-only flag, toggled with the same guard and pool-first reuse as the other `is…`
	/// properties.
	/// </summary>
	public bool isFxChromaticAberration {
		get { return HasComponent(GameComponentsLookup.FxChromaticAberration); }
		set {
			// Comparing with the current state first makes repeated writes of the same value free
			// and exception-free.
			if (value != isFxChromaticAberration) {
				var index = GameComponentsLookup.FxChromaticAberration;
				if (value) {
					var componentPool = GetComponentPool(index);
					var component = componentPool.Count > 0
							? componentPool.Pop()
							: fxChromaticAberrationComponent;

					AddComponent(index, component);
				} else {
					RemoveComponent(index);
				}
			}
		}
	}

	/// <summary>
	/// Color is a struct, so FxColorize returns a copy; editing that copy does not change the
	/// component, so write changes back with ReplaceFxColorize.
	/// </summary>
	public FxColorize fxColorize { get { return (FxColorize)GetComponent(GameComponentsLookup.FxColorize); } }
	public Color FxColorize { get { return fxColorize.Value; } }
	public bool hasFxColorize { get { return HasComponent(GameComponentsLookup.FxColorize); } }

	/// <summary>
	/// The color is copied into the component here, so the caller's variable stays independent of
	/// it.
	/// </summary>
	public GameEntity AddFxColorize(Color newValue) {
		var index = GameComponentsLookup.FxColorize;
		var component = (FxColorize)CreateComponent(index, typeof(FxColorize));
		component.Value = newValue;
		AddComponent(index, component);
		return this;
	}

	/// <summary>
	/// Overwrites the stored color, or attaches it if none is present, and raises the matching
	/// event.
	/// </summary>
	public GameEntity ReplaceFxColorize(Color newValue) {
		var index = GameComponentsLookup.FxColorize;
		var component = (FxColorize)CreateComponent(index, typeof(FxColorize));
		component.Value = newValue;
		ReplaceComponent(index, component);
		return this;
	}

	public GameEntity RemoveFxColorize() {
		RemoveComponent(GameComponentsLookup.FxColorize);
		return this;
	}

	/// <summary>
	/// Stores an int id as given; this code does not check it for uniqueness.
	/// </summary>
	public FxId fxId { get { return (FxId)GetComponent(GameComponentsLookup.FxId); } }
	public int FxId { get { return fxId.Value; } }
	public bool hasFxId { get { return HasComponent(GameComponentsLookup.FxId); } }

	/// <summary>
	/// Attaching a second FxId to the same entity throws; use the Replace variant below to change
	/// it.
	/// </summary>
	public GameEntity AddFxId(int newValue) {
		var index = GameComponentsLookup.FxId;
		var component = (FxId)CreateComponent(index, typeof(FxId));
		component.Value = newValue;
		AddComponent(index, component);
		return this;
	}

	/// <summary>
	/// Safe to call whether or not an FxId is present: it adds when missing and replaces when
	/// present.
	/// </summary>
	public GameEntity ReplaceFxId(int newValue) {
		var index = GameComponentsLookup.FxId;
		var component = (FxId)CreateComponent(index, typeof(FxId));
		component.Value = newValue;
		ReplaceComponent(index, component);
		return this;
	}

	public GameEntity RemoveFxId() {
		RemoveComponent(GameComponentsLookup.FxId);
		return this;
	}

	/// <summary>
	/// Holds a string path reference; null or empty strings are stored without checks.
	/// </summary>
	public FxPrefabPath fxPrefabPath { get { return (FxPrefabPath)GetComponent(GameComponentsLookup.FxPrefabPath); } }
	public string FxPrefabPath { get { return fxPrefabPath.Value; } }
	public bool hasFxPrefabPath { get { return HasComponent(GameComponentsLookup.FxPrefabPath); } }

	/// <summary>
	/// Throws if a path is already attached; a pooled instance's old path is overwritten by the
	/// assignment below.
	/// </summary>
	public GameEntity AddFxPrefabPath(string newValue) {
		var index = GameComponentsLookup.FxPrefabPath;
		var component = (FxPrefabPath)CreateComponent(index, typeof(FxPrefabPath));
		component.Value = newValue;
		AddComponent(index, component);
		return this;
	}

	public GameEntity ReplaceFxPrefabPath(string newValue) {
		var index = GameComponentsLookup.FxPrefabPath;
		var component = (FxPrefabPath)CreateComponent(index, typeof(FxPrefabPath));
		component.Value = newValue;
		ReplaceComponent(index, component);
		return this;
	}

	public GameEntity RemoveFxPrefabPath() {
		RemoveComponent(GameComponentsLookup.FxPrefabPath);
		return this;
	}

	/// <summary>
	/// Another presence-only flag: true pops a pooled instance or falls back to fxRippleComponent,
	/// false removes it.
	/// </summary>
	public bool isFxRipple {
		get { return HasComponent(GameComponentsLookup.FxRipple); }
		set {
			if (value != isFxRipple) {
				var index = GameComponentsLookup.FxRipple;
				if (value) {
					var componentPool = GetComponentPool(index);
					var component = componentPool.Count > 0
							? componentPool.Pop()
							: fxRippleComponent;

					AddComponent(index, component);
				} else {
					RemoveComponent(index);
				}
			}
		}
	}

	/// <summary>
	/// Holds a list of listeners in a lowercase `value` field and has no unwrapping property; go
	/// through `.value`, after checking hasGameActiveElementListener, since GetComponent throws
	/// when absent.
	/// </summary>
	public GameActiveElementListenerComponent gameActiveElementListener { get { return (GameActiveElementListenerComponent)GetComponent(GameComponentsLookup.GameActiveElementListener); } }
	public bool hasGameActiveElementListener { get { return HasComponent(GameComponentsLookup.GameActiveElementListener); } }

	/// <summary>
	/// Stores the caller's list itself, not a copy, so later changes to that list change this
	/// component's contents too.
	/// </summary>
	public GameEntity AddGameActiveElementListener(List<IGameActiveElementListener> newValue) {
		var index = GameComponentsLookup.GameActiveElementListener;
		var component = (GameActiveElementListenerComponent)CreateComponent(index, typeof(GameActiveElementListenerComponent));
		component.value = newValue;
		AddComponent(index, component);
		return this;
	}

	/// <summary>
	/// Used by both helper methods below to re-publish the list, so every listener change shows up
	/// as a replaced event.
	/// </summary>
	public GameEntity ReplaceGameActiveElementListener(List<IGameActiveElementListener> newValue) {
		var index = GameComponentsLookup.GameActiveElementListener;
		var component = (GameActiveElementListenerComponent)CreateComponent(index, typeof(GameActiveElementListenerComponent));
		component.value = newValue;
		ReplaceComponent(index, component);
		return this;
	}

	/// <summary>
	/// Drops the whole component, all listeners with it; throws if it is not attached.
	/// </summary>
	public GameEntity RemoveGameActiveElementListener() {
		RemoveComponent(GameComponentsLookup.GameActiveElementListener);
		return this;
	}

	/// <summary>
	/// Adds one listener, creating the component on first use; with no component yet, a new
	/// one-item list is made, and with two listeners already, the list grows to three.
	/// </summary>
	public void AddGameActiveElementListener(IGameActiveElementListener value) {
		// Reuses the existing list when there is one so earlier listeners are kept.
		var list = hasGameActiveElementListener
				? gameActiveElementListener.value
				: new List<IGameActiveElementListener>();
		// List.Add does not check for duplicates, so adding the same listener twice stores it
		// twice.
		list.Add(value);
		// Replace rather than Add, because Replace also attaches the component when the list was
		// just created.
		ReplaceGameActiveElementListener(list);
	}

	/// <summary>
	/// Removes one listener. By default the component is dropped once the list becomes empty;
	/// passing false keeps an empty list attached.
	/// </summary>
	public void RemoveGameActiveElementListener(IGameActiveElementListener value, bool removeComponentWhenEmpty = true) {
		// Reads the component without a has-check, so calling this on an entity with no listener
		// component throws.
		var list = gameActiveElementListener.value;
		// List.Remove drops only the first match and does nothing if the listener is absent; the
		// replace below still runs in that case.
		list.Remove(value);
		// With two listeners, removing one leaves one and the list is republished; removing the
		// last leaves zero, so the component goes away and hasGameActiveElementListener turns
		// false.
		if (removeComponentWhenEmpty && list.Count == 0) {
			RemoveGameActiveElementListener();
		} else {
			// Also reached with an empty list when removeComponentWhenEmpty is false, so the
			// component stays attached with no listeners.
			ReplaceGameActiveElementListener(list);
		}
	}

	/// <summary>
	/// Wraps an IGameMonster reference; GameMonster unwraps it and throws when the entity lacks the
	/// component.
	/// </summary>
	public GameMonster gameMonster { get { return (GameMonster)GetComponent(GameComponentsLookup.GameMonster); } }
	public IGameMonster GameMonster { get { return gameMonster.Value; } }
	public bool hasGameMonster { get { return HasComponent(GameComponentsLookup.GameMonster); } }

	/// <summary>
	/// Attaches a pooled or new wrapper around the monster; throws if one is already attached.
	/// </summary>
	public GameEntity AddGameMonster(IGameMonster newValue) {
		var index = GameComponentsLookup.GameMonster;
		var component = (GameMonster)CreateComponent(index, typeof(GameMonster));
		component.Value = newValue;
		AddComponent(index, component);
		return this;
	}

	public GameEntity ReplaceGameMonster(IGameMonster newValue) {
		var index = GameComponentsLookup.GameMonster;
		var component = (GameMonster)CreateComponent(index, typeof(GameMonster));
		component.Value = newValue;
		ReplaceComponent(index, component);
		return this;
	}

	public GameEntity RemoveGameMonster() {
		RemoveComponent(GameComponentsLookup.GameMonster);
		return this;
	}

	/// <summary>
	/// Links the entity to a Unity GameObject by reference; the getter throws if no link is
	/// attached.
	/// </summary>
	public GameObj gameObj { get { return (GameObj)GetComponent(GameComponentsLookup.GameObj); } }
	public GameObject GameObj { get { return gameObj.Value; } }
	public bool hasGameObj { get { return HasComponent(GameComponentsLookup.GameObj); } }

	/// <summary>
	/// Only stores the reference; it does not create, enable or destroy the GameObject.
	/// </summary>
	public GameEntity AddGameObj(GameObject newValue) {
		var index = GameComponentsLookup.GameObj;
		var component = (GameObj)CreateComponent(index, typeof(GameObj));
		component.Value = newValue;
		AddComponent(index, component);
		return this;
	}

	public GameEntity ReplaceGameObj(GameObject newValue) {
		var index = GameComponentsLookup.GameObj;
		var component = (GameObj)CreateComponent(index, typeof(GameObj));
		component.Value = newValue;
		ReplaceComponent(index, component);
		return this;
	}

	public GameEntity RemoveGameObj() {
		RemoveComponent(GameComponentsLookup.GameObj);
		return this;
	}

	/// <summary>
	/// Holds the caller's list of EffectDescription by reference, so the stored list and the
	/// caller's list are the same object.
	/// </summary>
	public GuaranteedEffects guaranteedEffects { get { return (GuaranteedEffects)GetComponent(GameComponentsLookup.GuaranteedEffects); } }
	public List<EffectDescription> GuaranteedEffects { get { return guaranteedEffects.Value; } }
	public bool hasGuaranteedEffects { get { return HasComponent(GameComponentsLookup.GuaranteedEffects); } }

	/// <summary>
	/// Throws when a GuaranteedEffects component is already present; Replace handles both cases.
	/// </summary>
	public GameEntity AddGuaranteedEffects(List<EffectDescription> newValue) {
		var index = GameComponentsLookup.GuaranteedEffects;
		var component = (GuaranteedEffects)CreateComponent(index, typeof(GuaranteedEffects));
		component.Value = newValue;
		AddComponent(index, component);
		return this;
	}

	public GameEntity ReplaceGuaranteedEffects(List<EffectDescription> newValue) {
		var index = GameComponentsLookup.GuaranteedEffects;
		var component = (GuaranteedEffects)CreateComponent(index, typeof(GuaranteedEffects));
		component.Value = newValue;
		ReplaceComponent(index, component);
		return this;
	}

	public GameEntity RemoveGuaranteedEffects() {
		RemoveComponent(GameComponentsLookup.GuaranteedEffects);
		return this;
	}

	/// <summary>
	/// Stores a float step as given, with no range check on sign or size.
	/// </summary>
	public HeatStep heatStep { get { return (HeatStep)GetComponent(GameComponentsLookup.HeatStep); } }
	public float HeatStep { get { return heatStep.Value; } }
	public bool hasHeatStep { get { return HasComponent(GameComponentsLookup.HeatStep); } }

	/// <summary>
	/// The recycled or new instance receives newValue before it is attached, so no stale step is
	/// ever visible.
	/// </summary>
	public GameEntity AddHeatStep(float newValue) {
		var index = GameComponentsLookup.HeatStep;
		var component = (HeatStep)CreateComponent(index, typeof(HeatStep));
		component.Value = newValue;
		AddComponent(index, component);
		return this;
	}

	/// <summary>
	/// Use this to change the step on a live entity; it attaches the component if it was missing.
	/// </summary>
	public GameEntity ReplaceHeatStep(float newValue) {
		var index = GameComponentsLookup.HeatStep;
		var component = (HeatStep)CreateComponent(index, typeof(HeatStep));
		component.Value = newValue;
		ReplaceComponent(index, component);
		return this;
	}

	public GameEntity RemoveHeatStep() {
		RemoveComponent(GameComponentsLookup.HeatStep);
		return this;
	}

	/// <summary>
	/// Presence-only flag; true attaches a pooled instance or heroComponent when the pool is empty,
	/// false detaches it.
	/// </summary>
	public bool isHero {
		get { return HasComponent(GameComponentsLookup.Hero); }
		set {
			// Equal old and new values skip all work, so repeated `isHero = true` writes never
			// throw.
			if (value != isHero) {
				var index = GameComponentsLookup.Hero;
				if (value) {
					var componentPool = GetComponentPool(index);
					var component = componentPool.Count > 0
							? componentPool.Pop()
							: heroComponent;

					AddComponent(index, component);
				} else {
					RemoveComponent(index);
				}
			}
		}
	}

	/// <summary>
	/// Toggled with the same pool-first scheme, falling back to heroWeaponFxComponent.
	/// </summary>
	public bool isHeroWeaponFx {
		get { return HasComponent(GameComponentsLookup.HeroWeaponFx); }
		set {
			if (value != isHeroWeaponFx) {
				var index = GameComponentsLookup.HeroWeaponFx;
				if (value) {
					var componentPool = GetComponentPool(index);
					var component = componentPool.Count > 0
							? componentPool.Pop()
							: heroWeaponFxComponent;

					AddComponent(index, component);
				} else {
					RemoveComponent(index);
				}
			}
		}
	}

	/// <summary>
	/// Presence-only flag on the HitCatcher index; setting it to its current value is a no-op.
	/// </summary>
	public bool isHitCatcher {
		get { return HasComponent(GameComponentsLookup.HitCatcher); }
		set {
			if (value != isHitCatcher) {
				var index = GameComponentsLookup.HitCatcher;
				if (value) {
					var componentPool = GetComponentPool(index);
					var component = componentPool.Count > 0
							? componentPool.Pop()
							: hitCatcherComponent;

					AddComponent(index, component);
				} else {
					RemoveComponent(index);
				}
			}
		}
	}

	/// <summary>
	/// Holds a Collider2D in a field named Collider and, unlike most value components here, has no
	/// unwrapping property, so read hitDetector.Collider after checking hasHitDetector.
	/// </summary>
	public HitDetector hitDetector { get { return (HitDetector)GetComponent(GameComponentsLookup.HitDetector); } }
	public bool hasHitDetector { get { return HasComponent(GameComponentsLookup.HitDetector); } }

	/// <summary>
	/// Throws if the entity already has a HitDetector; the collider reference is stored as passed.
	/// </summary>
	public GameEntity AddHitDetector(Collider2D newCollider) {
		var index = GameComponentsLookup.HitDetector;
		var component = (HitDetector)CreateComponent(index, typeof(HitDetector));
		component.Collider = newCollider;
		AddComponent(index, component);
		return this;
	}

	/// <summary>
	/// Swaps in a new collider, or attaches one if none is present, raising the matching event.
	/// </summary>
	public GameEntity ReplaceHitDetector(Collider2D newCollider) {
		var index = GameComponentsLookup.HitDetector;
		var component = (HitDetector)CreateComponent(index, typeof(HitDetector));
		component.Collider = newCollider;
		ReplaceComponent(index, component);
		return this;
	}

	public GameEntity RemoveHitDetector() {
		RemoveComponent(GameComponentsLookup.HitDetector);
		return this;
	}

	/// <summary>
	/// Stores an int id; nothing here stops two entities from holding the same value.
	/// </summary>
	public Id id { get { return (Id)GetComponent(GameComponentsLookup.Id); } }
	public int Id { get { return id.Value; } }
	public bool hasId { get { return HasComponent(GameComponentsLookup.Id); } }

	/// <summary>
	/// A second AddId on the same entity throws; use ReplaceId to change the number.
	/// </summary>
	public GameEntity AddId(int newValue) {
		var index = GameComponentsLookup.Id;
		var component = (Id)CreateComponent(index, typeof(Id));
		component.Value = newValue;
		AddComponent(index, component);
		return this;
	}

	/// <summary>
	/// Adds the id when missing or replaces it when present, so it is the safe choice for
	/// reassignment.
	/// </summary>
	public GameEntity ReplaceId(int newValue) {
		var index = GameComponentsLookup.Id;
		var component = (Id)CreateComponent(index, typeof(Id));
		component.Value = newValue;
		ReplaceComponent(index, component);
		return this;
	}

	public GameEntity RemoveId() {
		RemoveComponent(GameComponentsLookup.Id);
		return this;
	}

	/// <summary>
	/// Presence-only flag toggled with the same guard and pool reuse as the other `is…` properties.
	/// </summary>
	public bool isImmunityIgnored {
		get { return HasComponent(GameComponentsLookup.ImmunityIgnored); }
		set {
			if (value != isImmunityIgnored) {
				var index = GameComponentsLookup.ImmunityIgnored;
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
	/// Wraps an ImpactMarkerSetup; ImpactSetup unwraps it and throws through GetComponent when it
	/// is absent.
	/// </summary>
	public ImpactSetup impactSetup { get { return (ImpactSetup)GetComponent(GameComponentsLookup.ImpactSetup); } }
	public ImpactMarkerSetup ImpactSetup { get { return impactSetup.Value; } }
	public bool hasImpactSetup { get { return HasComponent(GameComponentsLookup.ImpactSetup); } }

	/// <summary>
	/// Throws if the component is already attached; otherwise the pooled or new instance gets
	/// newValue first.
	/// </summary>
	public GameEntity AddImpactSetup(ImpactMarkerSetup newValue) {
		var index = GameComponentsLookup.ImpactSetup;
		var component = (ImpactSetup)CreateComponent(index, typeof(ImpactSetup));
		component.Value = newValue;
		AddComponent(index, component);
		return this;
	}

	public GameEntity ReplaceImpactSetup(ImpactMarkerSetup newValue) {
		var index = GameComponentsLookup.ImpactSetup;
		var component = (ImpactSetup)CreateComponent(index, typeof(ImpactSetup));
		component.Value = newValue;
		ReplaceComponent(index, component);
		return this;
	}

	public GameEntity RemoveImpactSetup() {
		RemoveComponent(GameComponentsLookup.ImpactSetup);
		return this;
	}

	/// <summary>
	/// Wraps a DirectedAttackPointerPosition; read it only after hasInstantiatingPosition confirms
	/// it is present.
	/// </summary>
	public InstantiatingPosition instantiatingPosition { get { return (InstantiatingPosition)GetComponent(GameComponentsLookup.InstantiatingPosition); } }
	public DirectedAttackPointerPosition InstantiatingPosition { get { return instantiatingPosition.Value; } }
	public bool hasInstantiatingPosition { get { return HasComponent(GameComponentsLookup.InstantiatingPosition); } }

	/// <summary>
	/// Fails on an entity that already has this component; use the Replace method below to
	/// overwrite.
	/// </summary>
	public GameEntity AddInstantiatingPosition(DirectedAttackPointerPosition newValue) {
		var index = GameComponentsLookup.InstantiatingPosition;
		var component = (InstantiatingPosition)CreateComponent(index, typeof(InstantiatingPosition));
		component.Value = newValue;
		AddComponent(index, component);
		return this;
	}

	/// <summary>
	/// Works whether or not the component exists, and raises an add or replace event accordingly.
	/// </summary>
	public GameEntity ReplaceInstantiatingPosition(DirectedAttackPointerPosition newValue) {
		var index = GameComponentsLookup.InstantiatingPosition;
		var component = (InstantiatingPosition)CreateComponent(index, typeof(InstantiatingPosition));
		component.Value = newValue;
		ReplaceComponent(index, component);
		return this;
	}

	public GameEntity RemoveInstantiatingPosition() {
		RemoveComponent(GameComponentsLookup.InstantiatingPosition);
		return this;
	}

	/// <summary>
	/// Presence-only flag on the Interrupted index; the getter only checks whether the component is
	/// attached.
	/// </summary>
	public bool isInterrupted {
		get { return HasComponent(GameComponentsLookup.Interrupted); }
		set {
			// Skipping unchanged writes keeps AddComponent and RemoveComponent from throwing on
			// repeated sets.
			if (value != isInterrupted) {
				var index = GameComponentsLookup.Interrupted;
				if (value) {
					// The pool holds instances this index gave up earlier; only when it is empty
					// is interruptedComponent attached.
					var componentPool = GetComponentPool(index);
					var component = componentPool.Count > 0
							? componentPool.Pop()
							: interruptedComponent;

					AddComponent(index, component);
				} else {
					// Detaching raises a removed event and returns the instance to the pool for
					// the next time the flag is set.
					RemoveComponent(index);
				}
			}
		}
	}
}
