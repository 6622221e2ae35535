/*
 * Gives GameEntity typed access to a run of Entitas components, each kept in the entity's
 * component slot at a fixed integer index. The members come in two shapes. Flag components appear
 * as a bool property whose setter adds or removes a data-free component. Value components appear
 * as a component getter, a Value shortcut, a has-check and Add/Replace/Remove methods that return
 * the entity for chaining. Every member goes through the base Entity's HasComponent, GetComponent,
 * CreateComponent, AddComponent, ReplaceComponent or RemoveComponent, and through them the
 * per-index component pools. So the index in each member must match the index that every other
 * system uses for that component type.
 */
using System.Collections.Generic;

using Infrastructure;

using Infrastructure.InputService;



    public sealed partial class GameEntity : global::Entitas.Entity {
#pragma warning disable 1591


        /// <summary>
        /// One static instance is shared by every GameEntity. A flag component holds no data, so a
        /// single object can mark any number of entities; it is only used when the pool for index
        /// 172 is empty.
        /// </summary>
        private static readonly global::Gameplay.Components.ReadyForRiposteDamage readyForRiposteDamageComponent = new global::Gameplay.Components.ReadyForRiposteDamage();

        /// <summary>
        /// Reading the flag only checks whether slot 172 is occupied. Writing it adds or removes
        /// the marker component, so the entity's component-changed events fire only when the flag
        /// actually flips.
        /// </summary>
        public bool isReadyForRiposteDamage {
            get {
                return this.HasComponent(172);
            }
            set {
                // Entitas throws when adding a component that is already present or removing one
                // that is absent. This equality guard makes setting true twice, or false on a
                // clear flag, a silent no-op instead of an exception.
                if (value != this.isReadyForRiposteDamage) {
                    var index = 172;
                    if (value) {
                        // The pool for this index holds components that earlier removals handed
                        // back. Popping from it reuses an object instead of falling back to the
                        // shared static instance.
                        var componentPool = this.GetComponentPool(index);
                        var component = (componentPool.Count > 0)
                                ? componentPool.Pop()
                                : readyForRiposteDamageComponent;

                        // AddComponent stores the component at index 172 and raises the entity's
                        // component-added event, which group and reactive-system matching relies
                        // on.
                        this.AddComponent(index, component);
                    } else {
                        // Entitas pushes the removed instance into this index's pool. A later set
                        // to true pops it back, so the shared static object may cycle through the
                        // pool.
                        this.RemoveComponent(index);
                    }
                }
            }
        }
#pragma warning restore 1591

        #pragma warning disable 1591


        /// <summary>
        /// Shared marker instance for index 173. It plays the same role as the riposte-damage
        /// marker above, but in its own slot, so the two flags can be set and cleared
        /// independently.
        /// </summary>
        private static readonly global::Gameplay.Components.ReadyToVisualize readyToVisualizeComponent = new global::Gameplay.Components.ReadyToVisualize();

        public bool isReadyToVisualize {
            get {
                return this.HasComponent(173);
            }
            set {
                // Example: with the flag clear and the pool for 173 empty, setting true adds
                // readyToVisualizeComponent. Setting false removes it and pools it, and setting
                // true again pops that same object.
                if (value != this.isReadyToVisualize) {
                    var index = 173;
                    if (value) {
                        var componentPool = this.GetComponentPool(index);
                        var component = (componentPool.Count > 0)
                                ? componentPool.Pop()
                                : readyToVisualizeComponent;

                        this.AddComponent(index, component);
                    } else {
                        this.RemoveComponent(index);
                    }
                }
            }
        }
#pragma warning restore 1591

#pragma warning disable 1591


        /// <summary>
        /// Marker instance for index 27, which is far below the 172–186 run nearby. Index order
        /// here does not follow member order, so each index has to be checked on its own.
        /// </summary>
        private static readonly global::Gameplay.AffectableState.ReplenishingHp replenishingHpComponent = new global::Gameplay.AffectableState.ReplenishingHp();

        /// <summary>
        /// Flag backed by slot 27. Other code can test this bool each frame instead of querying for
        /// the component type.
        /// </summary>
        public bool isReplenishingHp {
            get {
                return this.HasComponent(27);
            }
            set {
                if (value != this.isReplenishingHp) {
                    var index = 27;
                    if (value) {
                        var componentPool = this.GetComponentPool(index);
                        var component = (componentPool.Count > 0)
                                ? componentPool.Pop()
                                : replenishingHpComponent;

                        this.AddComponent(index, component);
                    } else {
                        this.RemoveComponent(index);
                    }
                }
            }
        }
#pragma warning restore 1591

#pragma warning disable 1591


        /// <summary>
        /// Marker instance for index 28. It is kept separate from the HP marker at 27, so both
        /// flags can be active on one entity at once.
        /// </summary>
        private static readonly global::Gameplay.AffectableState.ReplenishingStamina replenishingStaminaComponent = new global::Gameplay.AffectableState.ReplenishingStamina();

        public bool isReplenishingStamina {
            get {
                return this.HasComponent(28);
            }
            set {
                // The same toggle pattern applies as for isReplenishingHp. Only a real change of
                // state reaches AddComponent or RemoveComponent at index 28.
                if (value != this.isReplenishingStamina) {
                    var index = 28;
                    if (value) {
                        var componentPool = this.GetComponentPool(index);
                        var component = (componentPool.Count > 0)
                                ? componentPool.Pop()
                                : replenishingStaminaComponent;

                        this.AddComponent(index, component);
                    } else {
                        this.RemoveComponent(index);
                    }
                }
            }
        }
#pragma warning restore 1591

        /// <summary>
        /// Returns the raw component at index 86. Entitas GetComponent throws when the slot is
        /// empty, so callers should check hasRipostable first.
        /// </summary>
        public global::Gameplay.Combat.Attacks.Ripostable ripostable { get { return (global::Gameplay.Combat.Attacks.Ripostable)GetComponent(86); } }
        /// <summary>
        /// A shortcut that unwraps Value from the component above. It throws for the same reason
        /// when the entity lacks the component, and it may return null if null was stored.
        /// </summary>
        public global::Assets.CodeBase.View.Controllers.Enemies.IRipostable Ripostable { get { return ripostable.Value; } }
        public bool hasRipostable { get { return HasComponent(86); } }

        /// <summary>
        /// Builds a component for index 86 and fills it before attaching. AddComponent throws if
        /// the entity already has a Ripostable, so use ReplaceRipostable when the component may
        /// already exist.
        /// </summary>
        public GameEntity AddRipostable(global::Assets.CodeBase.View.Controllers.Enemies.IRipostable newValue) {
            var index = 86;
            // CreateComponent pops a pooled Ripostable for this index when one is available and
            // otherwise constructs a new one. Setting Value immediately after is what overwrites
            // any leftover value on a reused instance.
            var component = (global::Gameplay.Combat.Attacks.Ripostable)CreateComponent(index, typeof(global::Gameplay.Combat.Attacks.Ripostable));
            component.Value = newValue;
            AddComponent(index, component);
            return this;
        }

        /// <summary>
        /// Works whether or not the component is present. ReplaceComponent adds it when the slot is
        /// empty, and otherwise swaps it in, returns the previous instance to the pool and raises a
        /// replaced event.
        /// </summary>
        public GameEntity ReplaceRipostable(global::Assets.CodeBase.View.Controllers.Enemies.IRipostable newValue) {
            var index = 86;
            var component = (global::Gameplay.Combat.Attacks.Ripostable)CreateComponent(index, typeof(global::Gameplay.Combat.Attacks.Ripostable));
            component.Value = newValue;
            // A fresh component object is passed on every call, even when newValue equals the
            // current one. Each call therefore counts as a change for anything observing index 86.
            ReplaceComponent(index, component);
            return this;
        }

        /// <summary>
        /// Clears slot 86 and pools the component. Entitas throws if no Ripostable is attached, so
        /// callers that are unsure should test hasRipostable.
        /// </summary>
        public GameEntity RemoveRipostable() {
            RemoveComponent(86);
            return this;
        }

        /// <summary>
        /// The defence-mode component wraps the same RubberStickCursorMode type as rubberMode
        /// below. The two are told apart only by their indices, 174 and 175, so mixing up an index
        /// would read the other mode.
        /// </summary>
        public global::Gameplay.Components.RubberDefenceMode rubberDefenceMode { get { return (global::Gameplay.Components.RubberDefenceMode)GetComponent(174); } }
        public global::Infrastructure.InputService.RubberStickCursorMode RubberDefenceMode { get { return rubberDefenceMode.Value; } }
        public bool hasRubberDefenceMode { get { return HasComponent(174); } }

        /// <summary>
        /// Attaches a RubberDefenceMode holding the given cursor mode at index 174. It returns the
        /// entity, so several Add calls can be chained on one expression.
        /// </summary>
        public GameEntity AddRubberDefenceMode(global::Infrastructure.InputService.RubberStickCursorMode newValue) {
            var index = 174;
            var component = (global::Gameplay.Components.RubberDefenceMode)CreateComponent(index, typeof(global::Gameplay.Components.RubberDefenceMode));
            component.Value = newValue;
            AddComponent(index, component);
            return this;
        }

        /// <summary>
        /// Overwrites the defence mode, or adds it when it is missing. The previous component goes
        /// back to the pool for index 174.
        /// </summary>
        public GameEntity ReplaceRubberDefenceMode(global::Infrastructure.InputService.RubberStickCursorMode newValue) {
            var index = 174;
            var component = (global::Gameplay.Components.RubberDefenceMode)CreateComponent(index, typeof(global::Gameplay.Components.RubberDefenceMode));
            component.Value = newValue;
            ReplaceComponent(index, component);
            return this;
        }

        public GameEntity RemoveRubberDefenceMode() {
            RemoveComponent(174);
            return this;
        }

        /// <summary>
        /// Plain rubber mode lives at index 175, beside the defence variant. Both components can be
        /// present at the same time with different RubberStickCursorMode values.
        /// </summary>
        public global::Gameplay.Components.RubberMode rubberMode { get { return (global::Gameplay.Components.RubberMode)GetComponent(175); } }
        public global::Infrastructure.InputService.RubberStickCursorMode RubberMode { get { return rubberMode.Value; } }
        public bool hasRubberMode { get { return HasComponent(175); } }

        /// <summary>
        /// AddRubberMode throws if index 175 is already filled. Callers switching modes repeatedly
        /// should use ReplaceRubberMode.
        /// </summary>
        public GameEntity AddRubberMode(global::Infrastructure.InputService.RubberStickCursorMode newValue) {
            var index = 175;
            var component = (global::Gameplay.Components.RubberMode)CreateComponent(index, typeof(global::Gameplay.Components.RubberMode));
            component.Value = newValue;
            AddComponent(index, component);
            return this;
        }

        public GameEntity ReplaceRubberMode(global::Infrastructure.InputService.RubberStickCursorMode newValue) {
            var index = 175;
            var component = (global::Gameplay.Components.RubberMode)CreateComponent(index, typeof(global::Gameplay.Components.RubberMode));
            component.Value = newValue;
            ReplaceComponent(index, component);
            return this;
        }

        public GameEntity RemoveRubberMode() {
            RemoveComponent(175);
            return this;
        }

        /// <summary>
        /// Holds an int count at index 9. The shown code never checks or clamps the value, so
        /// negative numbers or any int are stored as given.
        /// </summary>
        public global::CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.SacrificeCount sacrificeCount { get { return (global::CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.SacrificeCount)GetComponent(9); } }
        public int SacrificeCount { get { return sacrificeCount.Value; } }
        public bool hasSacrificeCount { get { return HasComponent(9); } }

        /// <summary>
        /// Example: AddSacrificeCount(3) stores 3, and a later ReplaceSacrificeCount(2) swaps in a
        /// new component holding 2. SacrificeCount then reads 2, and the old component returns to
        /// the pool.
        /// </summary>
        public GameEntity AddSacrificeCount(int newValue) {
            var index = 9;
            var component = (global::CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.SacrificeCount)CreateComponent(index, typeof(global::CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.SacrificeCount));
            component.Value = newValue;
            AddComponent(index, component);
            return this;
        }

        public GameEntity ReplaceSacrificeCount(int newValue) {
            var index = 9;
            var component = (global::CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.SacrificeCount)CreateComponent(index, typeof(global::CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.SacrificeCount));
            component.Value = newValue;
            ReplaceComponent(index, component);
            return this;
        }

        /// <summary>
        /// Removing the count at index 9 lets hasSacrificeCount read false again. A later
        /// AddSacrificeCount can then succeed without throwing.
        /// </summary>
        public GameEntity RemoveSacrificeCount() {
            RemoveComponent(9);
            return this;
        }

#pragma warning disable 1591


        /// <summary>
        /// Marker instance for index 176. It is used only when no pooled ScreenBorderFx instance is
        /// waiting.
        /// </summary>
        private static readonly global::Gameplay.Components.ScreenBorderFx screenBorderFxComponent = new global::Gameplay.Components.ScreenBorderFx();

        public bool isScreenBorderFx {
            get {
                return this.HasComponent(176);
            }
            set {
                // The change check keeps repeated writes of the same value away from AddComponent
                // and RemoveComponent, which would throw on a duplicate add or a missing remove.
                if (value != this.isScreenBorderFx) {
                    var index = 176;
                    if (value) {
                        var componentPool = this.GetComponentPool(index);
                        var component = (componentPool.Count > 0)
                                ? componentPool.Pop()
                                : screenBorderFxComponent;

                        this.AddComponent(index, component);
                    } else {
                        this.RemoveComponent(index);
                    }
                }
            }
        }
#pragma warning restore 1591

        /// <summary>
        /// Wraps an HpPhaseCondition object at index 69. The getter hands back the stored
        /// reference, so changes made through it mutate the attached condition without firing any
        /// replace event.
        /// </summary>
        public global::Gameplay.Bosses.SecondPhaseHpCondition secondPhaseHpCondition { get { return (global::Gameplay.Bosses.SecondPhaseHpCondition)GetComponent(69); } }
        public global::Gameplay.Bosses.PhaseConditions.HpPhaseCondition SecondPhaseHpCondition { get { return secondPhaseHpCondition.Value; } }
        public bool hasSecondPhaseHpCondition { get { return HasComponent(69); } }

        /// <summary>
        /// Stores the given HpPhaseCondition reference as is, with no null or validity check, then
        /// attaches it at index 69.
        /// </summary>
        public GameEntity AddSecondPhaseHpCondition(global::Gameplay.Bosses.PhaseConditions.HpPhaseCondition newValue) {
            var index = 69;
            var component = (global::Gameplay.Bosses.SecondPhaseHpCondition)CreateComponent(index, typeof(global::Gameplay.Bosses.SecondPhaseHpCondition));
            component.Value = newValue;
            AddComponent(index, component);
            return this;
        }

        public GameEntity ReplaceSecondPhaseHpCondition(global::Gameplay.Bosses.PhaseConditions.HpPhaseCondition newValue) {
            var index = 69;
            var component = (global::Gameplay.Bosses.SecondPhaseHpCondition)CreateComponent(index, typeof(global::Gameplay.Bosses.SecondPhaseHpCondition));
            component.Value = newValue;
            ReplaceComponent(index, component);
            return this;
        }

        public GameEntity RemoveSecondPhaseHpCondition() {
            RemoveComponent(69);
            return this;
        }

        /// <summary>
        /// Holds an int counter at index 35. Like the other int components here, updating it means
        /// calling ReplaceSelfFreezeCount with the new total, because Value has no setter on the
        /// entity.
        /// </summary>
        public global::Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents.SelfFreezeCount selfFreezeCount { get { return (global::Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents.SelfFreezeCount)GetComponent(35); } }
        public int SelfFreezeCount { get { return selfFreezeCount.Value; } }
        public bool hasSelfFreezeCount { get { return HasComponent(35); } }

        public GameEntity AddSelfFreezeCount(int newValue) {
            var index = 35;
            var component = (global::Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents.SelfFreezeCount)CreateComponent(index, typeof(global::Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents.SelfFreezeCount));
            component.Value = newValue;
            AddComponent(index, component);
            return this;
        }

        /// <summary>
        /// Example: after AddSelfFreezeCount(0), incrementing takes
        /// ReplaceSelfFreezeCount(SelfFreezeCount + 1), giving 1. Observers see a replaced event on
        /// each step.
        /// </summary>
        public GameEntity ReplaceSelfFreezeCount(int newValue) {
            var index = 35;
            var component = (global::Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents.SelfFreezeCount)CreateComponent(index, typeof(global::Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents.SelfFreezeCount));
            component.Value = newValue;
            ReplaceComponent(index, component);
            return this;
        }

        public GameEntity RemoveSelfFreezeCount() {
            RemoveComponent(35);
            return this;
        }

#pragma warning disable 1591


        /// <summary>
        /// Marker instance for index 177, reused across entities when the pool for that index is
        /// empty.
        /// </summary>
        private static readonly global::Gameplay.Components.ShowStaminaBar showStaminaBarComponent = new global::Gameplay.Components.ShowStaminaBar();

        public bool isShowStaminaBar {
            get {
                return this.HasComponent(177);
            }
            set {
                // Turning the flag on or off toggles the component at index 177. Systems that
                // match on this component react only to the real transitions the guard lets
                // through.
                if (value != this.isShowStaminaBar) {
                    var index = 177;
                    if (value) {
                        var componentPool = this.GetComponentPool(index);
                        var component = (componentPool.Count > 0)
                                ? componentPool.Pop()
                                : showStaminaBarComponent;

                        this.AddComponent(index, component);
                    } else {
                        this.RemoveComponent(index);
                    }
                }
            }
        }
#pragma warning restore 1591

        /// <summary>
        /// Stores a Stack reference at index 210. Stack is a reference type, so pushing or popping
        /// through ShuffleRoundsStack changes the attached stack in place without going through
        /// ReplaceComponent or raising its event.
        /// </summary>
        public global::Gameplay.DirectedAttacks.ShuffleRoundsStack shuffleRoundsStack { get { return (global::Gameplay.DirectedAttacks.ShuffleRoundsStack)GetComponent(210); } }
        public System.Collections.Generic.Stack<global::Gameplay.DirectedAttacks.Systems.ShuffleRound> ShuffleRoundsStack { get { return shuffleRoundsStack.Value; } }
        public bool hasShuffleRoundsStack { get { return HasComponent(210); } }

        /// <summary>
        /// The stack passed in is the same object later returned by the getter. The caller and the
        /// entity share it, so later pushes by the caller are visible on the entity.
        /// </summary>
        public GameEntity AddShuffleRoundsStack(System.Collections.Generic.Stack<global::Gameplay.DirectedAttacks.Systems.ShuffleRound> newValue) {
            var index = 210;
            var component = (global::Gameplay.DirectedAttacks.ShuffleRoundsStack)CreateComponent(index, typeof(global::Gameplay.DirectedAttacks.ShuffleRoundsStack));
            component.Value = newValue;
            AddComponent(index, component);
            return this;
        }

        /// <summary>
        /// Replacing with the same stack instance still builds a new wrapper component and raises
        /// the replaced event. This can be used to signal a change made to the stack in place.
        /// </summary>
        public GameEntity ReplaceShuffleRoundsStack(System.Collections.Generic.Stack<global::Gameplay.DirectedAttacks.Systems.ShuffleRound> newValue) {
            var index = 210;
            var component = (global::Gameplay.DirectedAttacks.ShuffleRoundsStack)CreateComponent(index, typeof(global::Gameplay.DirectedAttacks.ShuffleRoundsStack));
            component.Value = newValue;
            ReplaceComponent(index, component);
            return this;
        }

        public GameEntity RemoveShuffleRoundsStack() {
            RemoveComponent(210);
            return this;
        }

#pragma warning disable 1591


        /// <summary>
        /// Marker instance for index 215, a SilencedComponent. It is shared in the same way as the
        /// other flag markers in this class.
        /// </summary>
        private static readonly global::Gameplay.EffectProcessing.AffectableState.SilencedComponent silencedComponent = new global::Gameplay.EffectProcessing.AffectableState.SilencedComponent();

        public bool isSilenced {
            get {
                return this.HasComponent(215);
            }
            set {
                // Setting isSilenced to true twice adds the component only once. Setting it to
                // false when not silenced does nothing.
                if (value != this.isSilenced) {
                    var index = 215;
                    if (value) {
                        var componentPool = this.GetComponentPool(index);
                        var component = (componentPool.Count > 0)
                                ? componentPool.Pop()
                                : silencedComponent;

                        this.AddComponent(index, component);
                    } else {
                        this.RemoveComponent(index);
                    }
                }
            }
        }
#pragma warning restore 1591

        /// <summary>
        /// Keeps a string at index 178. The code stores whatever string it receives without
        /// checking it.
        /// </summary>
        public global::Gameplay.Components.SoundFxPath soundFxPath { get { return (global::Gameplay.Components.SoundFxPath)GetComponent(178); } }
        public string SoundFxPath { get { return soundFxPath.Value; } }
        public bool hasSoundFxPath { get { return HasComponent(178); } }

        public GameEntity AddSoundFxPath(string newValue) {
            var index = 178;
            var component = (global::Gameplay.Components.SoundFxPath)CreateComponent(index, typeof(global::Gameplay.Components.SoundFxPath));
            component.Value = newValue;
            AddComponent(index, component);
            return this;
        }

        /// <summary>
        /// Swaps in a new SoundFxPath component for index 178, adding it if it is missing. Anything
        /// reacting to that index sees a change even when the path is identical.
        /// </summary>
        public GameEntity ReplaceSoundFxPath(string newValue) {
            var index = 178;
            var component = (global::Gameplay.Components.SoundFxPath)CreateComponent(index, typeof(global::Gameplay.Components.SoundFxPath));
            component.Value = newValue;
            ReplaceComponent(index, component);
            return this;
        }

        public GameEntity RemoveSoundFxPath() {
            RemoveComponent(178);
            return this;
        }

        /// <summary>
        /// Holds a UnityEngine.GameObject reference at index 179. The component keeps the reference
        /// only; removing the component does not destroy the object.
        /// </summary>
        public global::Gameplay.Components.SpawnOnDeathPlayed spawnOnDeathPlayed { get { return (global::Gameplay.Components.SpawnOnDeathPlayed)GetComponent(179); } }
        public UnityEngine.GameObject SpawnOnDeathPlayed { get { return spawnOnDeathPlayed.Value; } }
        public bool hasSpawnOnDeathPlayed { get { return HasComponent(179); } }

        /// <summary>
        /// AddSpawnOnDeathPlayed throws if index 179 is already set. hasSpawnOnDeathPlayed lets
        /// callers choose between Add and Replace.
        /// </summary>
        public GameEntity AddSpawnOnDeathPlayed(UnityEngine.GameObject newValue) {
            var index = 179;
            var component = (global::Gameplay.Components.SpawnOnDeathPlayed)CreateComponent(index, typeof(global::Gameplay.Components.SpawnOnDeathPlayed));
            component.Value = newValue;
            AddComponent(index, component);
            return this;
        }

        public GameEntity ReplaceSpawnOnDeathPlayed(UnityEngine.GameObject newValue) {
            var index = 179;
            var component = (global::Gameplay.Components.SpawnOnDeathPlayed)CreateComponent(index, typeof(global::Gameplay.Components.SpawnOnDeathPlayed));
            component.Value = newValue;
            ReplaceComponent(index, component);
            return this;
        }

        public GameEntity RemoveSpawnOnDeathPlayed() {
            RemoveComponent(179);
            return this;
        }

        /// <summary>
        /// Spell object at index 180, exposed both as the SpellComponent wrapper and as the
        /// unwrapped Spell value.
        /// </summary>
        public global::Gameplay.Components.SpellComponent spell { get { return (global::Gameplay.Components.SpellComponent)GetComponent(180); } }
        public global::Assets.CodeBase.Gameplay.Mechanics.Skills.Spell Spell { get { return spell.Value; } }
        public bool hasSpell { get { return HasComponent(180); } }

        /// <summary>
        /// Attaches the given Spell reference at index 180. It is stored without a null check, so
        /// Spell can later return null.
        /// </summary>
        public GameEntity AddSpell(global::Assets.CodeBase.Gameplay.Mechanics.Skills.Spell newValue) {
            var index = 180;
            var component = (global::Gameplay.Components.SpellComponent)CreateComponent(index, typeof(global::Gameplay.Components.SpellComponent));
            component.Value = newValue;
            AddComponent(index, component);
            return this;
        }

        public GameEntity ReplaceSpell(global::Assets.CodeBase.Gameplay.Mechanics.Skills.Spell newValue) {
            var index = 180;
            var component = (global::Gameplay.Components.SpellComponent)CreateComponent(index, typeof(global::Gameplay.Components.SpellComponent));
            component.Value = newValue;
            ReplaceComponent(index, component);
            return this;
        }

        public GameEntity RemoveSpell() {
            RemoveComponent(180);
            return this;
        }

        /// <summary>
        /// SpellId and SpellLink below both hold a plain int, at indices 181 and 182. Each occupies
        /// its own slot, so an entity can carry either one, both or neither.
        /// </summary>
        public global::Gameplay.Components.SpellId spellId { get { return (global::Gameplay.Components.SpellId)GetComponent(181); } }
        public int SpellId { get { return spellId.Value; } }
        public bool hasSpellId { get { return HasComponent(181); } }

        public GameEntity AddSpellId(int newValue) {
            var index = 181;
            var component = (global::Gameplay.Components.SpellId)CreateComponent(index, typeof(global::Gameplay.Components.SpellId));
            component.Value = newValue;
            AddComponent(index, component);
            return this;
        }

        /// <summary>
        /// Changes the stored id at index 181, or adds it when it is missing. The component it
        /// replaces returns to the pool for reuse by later CreateComponent calls.
        /// </summary>
        public GameEntity ReplaceSpellId(int newValue) {
            var index = 181;
            var component = (global::Gameplay.Components.SpellId)CreateComponent(index, typeof(global::Gameplay.Components.SpellId));
            component.Value = newValue;
            ReplaceComponent(index, component);
            return this;
        }

        public GameEntity RemoveSpellId() {
            RemoveComponent(181);
            return this;
        }

        /// <summary>
        /// A second int at index 182, independent of SpellId. Reading SpellLink throws when it has
        /// never been added.
        /// </summary>
        public global::Gameplay.Components.SpellLink spellLink { get { return (global::Gameplay.Components.SpellLink)GetComponent(182); } }
        public int SpellLink { get { return spellLink.Value; } }
        public bool hasSpellLink { get { return HasComponent(182); } }

        public GameEntity AddSpellLink(int newValue) {
            var index = 182;
            var component = (global::Gameplay.Components.SpellLink)CreateComponent(index, typeof(global::Gameplay.Components.SpellLink));
            component.Value = newValue;
            AddComponent(index, component);
            return this;
        }

        /// <summary>
        /// Like the other Replace methods, this never throws on a missing component, so it is the
        /// safer call when presence is unknown.
        /// </summary>
        public GameEntity ReplaceSpellLink(int newValue) {
            var index = 182;
            var component = (global::Gameplay.Components.SpellLink)CreateComponent(index, typeof(global::Gameplay.Components.SpellLink));
            component.Value = newValue;
            ReplaceComponent(index, component);
            return this;
        }

        public GameEntity RemoveSpellLink() {
            RemoveComponent(182);
            return this;
        }

#pragma warning disable 1591


        /// <summary>
        /// Marker instance for index 94, backing isStaggered. Pooled instances take priority over
        /// it.
        /// </summary>
        private static readonly global::Gameplay.Combat.Parry.StaggeredComponent staggeredComponent = new global::Gameplay.Combat.Parry.StaggeredComponent();

        public bool isStaggered {
            get {
                return this.HasComponent(94);
            }
            set {
                // Only a change of the staggered state reaches the component calls. Repeated sets
                // inside the same frame do not raise duplicate added or removed events.
                if (value != this.isStaggered) {
                    var index = 94;
                    if (value) {
                        var componentPool = this.GetComponentPool(index);
                        var component = (componentPool.Count > 0)
                                ? componentPool.Pop()
                                : staggeredComponent;

                        this.AddComponent(index, component);
                    } else {
                        this.RemoveComponent(index);
                    }
                }
            }
        }
#pragma warning restore 1591

        /// <summary>
        /// Holds a StatBar UI reference at index 183. Like other object-valued components here, the
        /// getter returns the stored reference directly.
        /// </summary>
        public global::Gameplay.Components.StaminaBar staminaBar { get { return (global::Gameplay.Components.StaminaBar)GetComponent(183); } }
        public global::Assets.CodeBase.View.UI.UIControls.StatBar StaminaBar { get { return staminaBar.Value; } }
        public bool hasStaminaBar { get { return HasComponent(183); } }

        /// <summary>
        /// Attaches the given StatBar at index 183. It throws if the entity already has a stamina
        /// bar component.
        /// </summary>
        public GameEntity AddStaminaBar(global::Assets.CodeBase.View.UI.UIControls.StatBar newValue) {
            var index = 183;
            var component = (global::Gameplay.Components.StaminaBar)CreateComponent(index, typeof(global::Gameplay.Components.StaminaBar));
            component.Value = newValue;
            AddComponent(index, component);
            return this;
        }

        public GameEntity ReplaceStaminaBar(global::Assets.CodeBase.View.UI.UIControls.StatBar newValue) {
            var index = 183;
            var component = (global::Gameplay.Components.StaminaBar)CreateComponent(index, typeof(global::Gameplay.Components.StaminaBar));
            component.Value = newValue;
            ReplaceComponent(index, component);
            return this;
        }

        public GameEntity RemoveStaminaBar() {
            RemoveComponent(183);
            return this;
        }

#pragma warning disable 1591


        /// <summary>
        /// Marker instance for index 236, the highest index in this file. The flag setter below
        /// shares it across entities when no pooled instance is available.
        /// </summary>
        private static readonly global::Gameplay.Spellcast.StartCasting startCastingComponent = new global::Gameplay.Spellcast.StartCasting();

        public bool isStartCasting {
            get {
                return this.HasComponent(236);
            }
            set {
                // Setting the flag when it is already set skips everything. The component at index
                // 236 is added only on the transition from false to true.
                if (value != this.isStartCasting) {
                    var index = 236;
                    if (value) {
                        var componentPool = this.GetComponentPool(index);
                        var component = (componentPool.Count > 0)
                                ? componentPool.Pop()
                                : startCastingComponent;

                        this.AddComponent(index, component);
                    } else {
                        this.RemoveComponent(index);
                    }
                }
            }
        }
#pragma warning restore 1591

#pragma warning disable 1591


        /// <summary>
        /// Marker instance for index 184, used when the pool for that index is empty.
        /// </summary>
        private static readonly global::Gameplay.Components.StartDefenceMode startDefenceModeComponent = new global::Gameplay.Components.StartDefenceMode();

        public bool isStartDefenceMode {
            get {
                return this.HasComponent(184);
            }
            set {
                if (value != this.isStartDefenceMode) {
                    var index = 184;
                    if (value) {
                        var componentPool = this.GetComponentPool(index);
                        var component = (componentPool.Count > 0)
                                ? componentPool.Pop()
                                : startDefenceModeComponent;

                        this.AddComponent(index, component);
                    } else {
                        this.RemoveComponent(index);
                    }
                }
            }
        }
#pragma warning restore 1591

#pragma warning disable 1591


        /// <summary>
        /// Marker instance for index 95, stored in the Combat.Parry namespace next to
        /// StaggeredComponent at 94, with its own slot.
        /// </summary>
        private static readonly global::Gameplay.Combat.Parry.StartParryRequest startParryRequestComponent = new global::Gameplay.Combat.Parry.StartParryRequest();

        public bool isStartParryRequest {
            get {
                return this.HasComponent(95);
            }
            set {
                // The guard keeps index 95 from being added twice. A second request before the
                // first is cleared is absorbed silently instead of throwing.
                if (value != this.isStartParryRequest) {
                    var index = 95;
                    if (value) {
                        var componentPool = this.GetComponentPool(index);
                        var component = (componentPool.Count > 0)
                                ? componentPool.Pop()
                                : startParryRequestComponent;

                        this.AddComponent(index, component);
                    } else {
                        this.RemoveComponent(index);
                    }
                }
            }
        }
#pragma warning restore 1591

#pragma warning disable 1591


        /// <summary>
        /// Marker instance for index 212. It sits between StartingPosition at 211 and other
        /// indices, but it is a separate flag with no data.
        /// </summary>
        private static readonly global::Gameplay.DirectedAttacks.StartShuffle startShuffleComponent = new global::Gameplay.DirectedAttacks.StartShuffle();

        public bool isStartShuffle {
            get {
                return this.HasComponent(212);
            }
            set {
                // Toggling the flag changes only slot 212. The start position at 211 and the
                // rounds stack at 210 are untouched.
                if (value != this.isStartShuffle) {
                    var index = 212;
                    if (value) {
                        var componentPool = this.GetComponentPool(index);
                        var component = (componentPool.Count > 0)
                                ? componentPool.Pop()
                                : startShuffleComponent;

                        this.AddComponent(index, component);
                    } else {
                        this.RemoveComponent(index);
                    }
                }
            }
        }
#pragma warning restore 1591

        /// <summary>
        /// Holds a DirectedAttackPointerPosition value at index 211. The component can be present
        /// or absent on its own, whatever the state of the shuffle flag and stack.
        /// </summary>
        public global::Gameplay.DirectedAttacks.StartingPosition startingPosition { get { return (global::Gameplay.DirectedAttacks.StartingPosition)GetComponent(211); } }
        public global::Gameplay.DirectedAttacks.Systems.DirectedAttackPointerPosition StartingPosition { get { return startingPosition.Value; } }
        public bool hasStartingPosition { get { return HasComponent(211); } }

        public GameEntity AddStartingPosition(global::Gameplay.DirectedAttacks.Systems.DirectedAttackPointerPosition newValue) {
            var index = 211;
            var component = (global::Gameplay.DirectedAttacks.StartingPosition)CreateComponent(index, typeof(global::Gameplay.DirectedAttacks.StartingPosition));
            component.Value = newValue;
            AddComponent(index, component);
            return this;
        }

        /// <summary>
        /// Writes a new starting position, adding the component when none exists. The previous
        /// component returns to the pool for index 211.
        /// </summary>
        public GameEntity ReplaceStartingPosition(global::Gameplay.DirectedAttacks.Systems.DirectedAttackPointerPosition newValue) {
            var index = 211;
            var component = (global::Gameplay.DirectedAttacks.StartingPosition)CreateComponent(index, typeof(global::Gameplay.DirectedAttacks.StartingPosition));
            component.Value = newValue;
            ReplaceComponent(index, component);
            return this;
        }

        public GameEntity RemoveStartingPosition() {
            RemoveComponent(211);
            return this;
        }

        #pragma warning disable 1591


        /// <summary>
        /// Marker instance for index 70, shared by all entities that carry this flag.
        /// </summary>
        private static readonly global::Gameplay.Bosses.StartingSacrificialAttack startingSacrificialAttackComponent = new global::Gameplay.Bosses.StartingSacrificialAttack();

        public bool isStartingSacrificialAttack {
            get {
                return this.HasComponent(70);
            }
            set {
                // The add-or-remove logic is the same as in every flag above. Index 70 changes
                // only when the flag actually flips.
                if (value != this.isStartingSacrificialAttack) {
                    var index = 70;
                    if (value) {
                        var componentPool = this.GetComponentPool(index);
                        var component = (componentPool.Count > 0)
                                ? componentPool.Pop()
                                : startingSacrificialAttackComponent;

                        this.AddComponent(index, component);
                    } else {
                        this.RemoveComponent(index);
                    }
                }
            }
        }
#pragma warning restore 1591

        /// <summary>
        /// Holds a StatusEffectsController reference at index 185. The component only points to the
        /// controller and does not own or manage its lifetime.
        /// </summary>
        public global::Gameplay.Components.StatusDisplay statusDisplay { get { return (global::Gameplay.Components.StatusDisplay)GetComponent(185); } }
        public global::CodeBase.View.UI.StatusEffects.StatusEffectsController StatusDisplay { get { return statusDisplay.Value; } }
        public bool hasStatusDisplay { get { return HasComponent(185); } }

        /// <summary>
        /// Attaches the controller at index 185 and returns the entity for chaining. It throws if a
        /// status display is already attached.
        /// </summary>
        public GameEntity AddStatusDisplay(global::CodeBase.View.UI.StatusEffects.StatusEffectsController newValue) {
            var index = 185;
            var component = (global::Gameplay.Components.StatusDisplay)CreateComponent(index, typeof(global::Gameplay.Components.StatusDisplay));
            component.Value = newValue;
            AddComponent(index, component);
            return this;
        }

        public GameEntity ReplaceStatusDisplay(global::CodeBase.View.UI.StatusEffects.StatusEffectsController newValue) {
            var index = 185;
            var component = (global::Gameplay.Components.StatusDisplay)CreateComponent(index, typeof(global::Gameplay.Components.StatusDisplay));
            component.Value = newValue;
            ReplaceComponent(index, component);
            return this;
        }

        public GameEntity RemoveStatusDisplay() {
            RemoveComponent(185);
            return this;
        }

#pragma warning disable 1591


        /// <summary>
        /// Marker instance for index 186, the last flag in this class.
        /// </summary>
        private static readonly global::Gameplay.Components.Stopped stoppedComponent = new global::Gameplay.Components.Stopped();

        public bool isStopped {
            get {
                return this.HasComponent(186);
            }
            set {
                // Example: with the flag clear and an empty pool, setting true attaches
                // stoppedComponent. Setting false then pools it, and setting false again leaves
                // the entity unchanged.
                if (value != this.isStopped) {
                    var index = 186;
                    if (value) {
                        var componentPool = this.GetComponentPool(index);
                        var component = (componentPool.Count > 0)
                                ? componentPool.Pop()
                                : stoppedComponent;

                        this.AddComponent(index, component);
                    } else {
                        // After removal, hasComponent for index 186 reads false. isStopped reports
                        // false immediately, and the instance waits in the pool for the next set.
                        this.RemoveComponent(index);
                    }
                }
            }
        }
#pragma warning restore 1591
    }
