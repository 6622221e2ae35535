/*
 * Gives TutorialEntity typed access to thirteen components, each fixed to an index from 0 to 12 in
 * alphabetical order of component name. Data components get a component getter, a Value getter, a
 * hasX check and chainable AddX, ReplaceX and RemoveX; the three field-less flags each get one
 * bool property. Every accessor goes through Entitas's index-based component calls, so each index
 * must stay the same across the getter, has-check and mutators of its component. ToString hands
 * formatting to a cached EntityPrinter.
 */
using System;
using Gameplay.BehaviourModules.Tutorial;
using View.Controllers.StageDialogs.Tutorial;
using Assets.CodeBase.StaticData.EntityIds;

public sealed partial class TutorialEntity {
    /// <summary>
    /// One shared instance stands in whenever the pool is empty; because the component has no
    /// fields, every entity can hold the same object.
    /// </summary>
    static readonly Gameplay.BehaviourModules.Tutorial.StackingBleed stackingBleedComponent = new Gameplay.BehaviourModules.Tutorial.StackingBleed();

    public bool isStackingBleed {
        // True when index 9, the StackingBleed slot, is occupied.
        get { return HasComponent(9); }
        set {
            // Assigning the current value again does nothing; without this check, a second add or
            // a remove of an absent component would trigger Entitas's errors for those cases.
            if (value != isStackingBleed) {
                var index = 9;
                if (value) {
                    // Reuses an instance an earlier removal left in this index's pool before
                    // falling back to the shared one.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : stackingBleedComponent;

                    // Adding raises the entity's component-added event, which is how groups that
                    // match StackingBleed pick the entity up.
                    AddComponent(index, component);
                } else {
                    // Removal raises the removed event and returns the instance to the index pool
                    // for later reuse.
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class TutorialEntity {
    static readonly Gameplay.BehaviourModules.Tutorial.TutorialProgress tutorialProgressComponent = new Gameplay.BehaviourModules.Tutorial.TutorialProgress();

    public bool isTutorialProgress {
        get { return HasComponent(11); }
        set {
            // Same guard as isStackingBleed: for example, setting true twice adds the component
            // only once.
            if (value != isTutorialProgress) {
                var index = 11;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : tutorialProgressComponent;

                    // Index 11; the shared tutorialProgressComponent is used only when no pooled
                    // instance is waiting.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class TutorialEntity {
    static readonly Gameplay.BehaviourModules.Tutorial.TutorialTipsLanguageRefresh tutorialTipsLanguageRefreshComponent = new Gameplay.BehaviourModules.Tutorial.TutorialTipsLanguageRefresh();

    public bool isTutorialTipsLanguageRefresh {
        get { return HasComponent(12); }
        set {
            // Same pooled-or-shared scheme as the other flags, at index 12.
            if (value != isTutorialTipsLanguageRefresh) {
                var index = 12;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : tutorialTipsLanguageRefreshComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class TutorialEntity {

    /// <summary>
    /// Casts whatever sits at index 0; Entitas's GetComponent fails when the slot is empty, so
    /// check hasBlocksMade first.
    /// </summary>
    public Gameplay.BehaviourModules.Tutorial.BlocksMade blocksMade { get { return (Gameplay.BehaviourModules.Tutorial.BlocksMade)GetComponent(0); } }
    /// <summary>
    /// Unwraps the int counter and has the same precondition as blocksMade.
    /// </summary>
    public int BlocksMade { get { return blocksMade.Value; } }
    public bool hasBlocksMade { get { return HasComponent(0); } }

    /// <summary>
    /// Adding when hasBlocksMade is already true is rejected by Entitas, so later changes to the
    /// count must go through ReplaceBlocksMade.
    /// </summary>
    public TutorialEntity AddBlocksMade(int newValue) {
        var index = 0;
        // CreateComponent pops a pooled instance if one exists, otherwise it builds a new one, so
        // Value must always be overwritten as the next line does.
        var component = (Gameplay.BehaviourModules.Tutorial.BlocksMade)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.BlocksMade));
        // Value is set before the add so that anything reacting to the added event already sees
        // the final number.
        component.Value = newValue;
        AddComponent(index, component);
        // Returns the entity so calls chain, for example AddBlocksMade(0).AddHealsMade(0).
        return this;
    }

    /// <summary>
    /// Builds a fresh component even when one exists; ReplaceComponent swaps it in and pools the
    /// old one, or simply adds it if index 0 was empty. For example, going from 3 blocks to 4 is
    /// ReplaceBlocksMade(BlocksMade + 1).
    /// </summary>
    public TutorialEntity ReplaceBlocksMade(int newValue) {
        var index = 0;
        var component = (Gameplay.BehaviourModules.Tutorial.BlocksMade)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.BlocksMade));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public TutorialEntity RemoveBlocksMade() {
        // Like the getters, removal requires index 0 to be occupied.
        RemoveComponent(0);
        return this;
    }
}

public sealed partial class TutorialEntity {

    public Gameplay.BehaviourModules.Tutorial.Dialog dialog { get { return (Gameplay.BehaviourModules.Tutorial.Dialog)GetComponent(1); } }
    /// <summary>
    /// Returns the controller reference held at index 1; the controller object itself is shared,
    /// not copied.
    /// </summary>
    public View.Controllers.StageDialogs.Tutorial.TutorialDialogController Dialog { get { return dialog.Value; } }
    public bool hasDialog { get { return HasComponent(1); } }

    /// <summary>
    /// Any reference is stored, including null; hasDialog reports only that the component exists,
    /// not that Value is set.
    /// </summary>
    public TutorialEntity AddDialog(View.Controllers.StageDialogs.Tutorial.TutorialDialogController newValue) {
        var index = 1;
        var component = (Gameplay.BehaviourModules.Tutorial.Dialog)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.Dialog));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Swapping controllers through Replace keeps hasDialog true throughout and raises a replaced
    /// event, whereas RemoveDialog followed by AddDialog raises a removed event and then an added
    /// event.
    /// </summary>
    public TutorialEntity ReplaceDialog(View.Controllers.StageDialogs.Tutorial.TutorialDialogController newValue) {
        var index = 1;
        var component = (Gameplay.BehaviourModules.Tutorial.Dialog)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.Dialog));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public TutorialEntity RemoveDialog() {
        RemoveComponent(1);
        return this;
    }
}

public sealed partial class TutorialEntity {

    public Gameplay.BehaviourModules.Tutorial.DodgeSpellUsed dodgeSpellUsed { get { return (Gameplay.BehaviourModules.Tutorial.DodgeSpellUsed)GetComponent(2); } }
    /// <summary>
    /// Index 2 holds an int count, read the same way as the other counters.
    /// </summary>
    public int DodgeSpellUsed { get { return dodgeSpellUsed.Value; } }
    public bool hasDodgeSpellUsed { get { return HasComponent(2); } }

    public TutorialEntity AddDodgeSpellUsed(int newValue) {
        var index = 2;
        var component = (Gameplay.BehaviourModules.Tutorial.DodgeSpellUsed)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.DodgeSpellUsed));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// The replaced event fires even when newValue equals the current count, because a new
    /// component instance is swapped in every time.
    /// </summary>
    public TutorialEntity ReplaceDodgeSpellUsed(int newValue) {
        var index = 2;
        var component = (Gameplay.BehaviourModules.Tutorial.DodgeSpellUsed)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.DodgeSpellUsed));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public TutorialEntity RemoveDodgeSpellUsed() {
        RemoveComponent(2);
        return this;
    }
}

public sealed partial class TutorialEntity {

    public Gameplay.BehaviourModules.Tutorial.FastStrikesMade fastStrikesMade { get { return (Gameplay.BehaviourModules.Tutorial.FastStrikesMade)GetComponent(3); } }
    /// <summary>
    /// Index 3; reading it before AddFastStrikesMade has run fails, just as BlocksMade does.
    /// </summary>
    public int FastStrikesMade { get { return fastStrikesMade.Value; } }
    public bool hasFastStrikesMade { get { return HasComponent(3); } }

    /// <summary>
    /// A counter typically starts with AddFastStrikesMade(0) while hasFastStrikesMade is false,
    /// then moves up through Replace, for example to ReplaceFastStrikesMade(1).
    /// </summary>
    public TutorialEntity AddFastStrikesMade(int newValue) {
        var index = 3;
        var component = (Gameplay.BehaviourModules.Tutorial.FastStrikesMade)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.FastStrikesMade));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public TutorialEntity ReplaceFastStrikesMade(int newValue) {
        var index = 3;
        var component = (Gameplay.BehaviourModules.Tutorial.FastStrikesMade)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.FastStrikesMade));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public TutorialEntity RemoveFastStrikesMade() {
        RemoveComponent(3);
        return this;
    }
}

public sealed partial class TutorialEntity {

    public Gameplay.BehaviourModules.Tutorial.HealsMade healsMade { get { return (Gameplay.BehaviourModules.Tutorial.HealsMade)GetComponent(4); } }
    /// <summary>
    /// Index 4, the HealsMade count.
    /// </summary>
    public int HealsMade { get { return healsMade.Value; } }
    public bool hasHealsMade { get { return HasComponent(4); } }

    public TutorialEntity AddHealsMade(int newValue) {
        var index = 4;
        var component = (Gameplay.BehaviourModules.Tutorial.HealsMade)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.HealsMade));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Also works as the first write: with index 4 empty, ReplaceHealsMade(1) adds the component
    /// instead of failing.
    /// </summary>
    public TutorialEntity ReplaceHealsMade(int newValue) {
        var index = 4;
        var component = (Gameplay.BehaviourModules.Tutorial.HealsMade)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.HealsMade));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public TutorialEntity RemoveHealsMade() {
        RemoveComponent(4);
        return this;
    }
}

public sealed partial class TutorialEntity {

    public Gameplay.BehaviourModules.Tutorial.ParriesMade parriesMade { get { return (Gameplay.BehaviourModules.Tutorial.ParriesMade)GetComponent(5); } }
    /// <summary>
    /// Index 5, the ParriesMade count.
    /// </summary>
    public int ParriesMade { get { return parriesMade.Value; } }
    public bool hasParriesMade { get { return HasComponent(5); } }

    public TutorialEntity AddParriesMade(int newValue) {
        var index = 5;
        var component = (Gameplay.BehaviourModules.Tutorial.ParriesMade)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.ParriesMade));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public TutorialEntity ReplaceParriesMade(int newValue) {
        var index = 5;
        var component = (Gameplay.BehaviourModules.Tutorial.ParriesMade)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.ParriesMade));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// After removal, hasParriesMade is false and ParriesMade can no longer be read until the
    /// component is added again.
    /// </summary>
    public TutorialEntity RemoveParriesMade() {
        RemoveComponent(5);
        return this;
    }
}

public sealed partial class TutorialEntity {

    public Gameplay.BehaviourModules.Tutorial.ProjectileBlocksMade projectileBlocksMade { get { return (Gameplay.BehaviourModules.Tutorial.ProjectileBlocksMade)GetComponent(6); } }
    /// <summary>
    /// Index 6, the ProjectileBlocksMade count.
    /// </summary>
    public int ProjectileBlocksMade { get { return projectileBlocksMade.Value; } }
    public bool hasProjectileBlocksMade { get { return HasComponent(6); } }

    public TutorialEntity AddProjectileBlocksMade(int newValue) {
        var index = 6;
        var component = (Gameplay.BehaviourModules.Tutorial.ProjectileBlocksMade)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.ProjectileBlocksMade));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public TutorialEntity ReplaceProjectileBlocksMade(int newValue) {
        var index = 6;
        var component = (Gameplay.BehaviourModules.Tutorial.ProjectileBlocksMade)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.ProjectileBlocksMade));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public TutorialEntity RemoveProjectileBlocksMade() {
        RemoveComponent(6);
        return this;
    }
}

public sealed partial class TutorialEntity {

    public Gameplay.BehaviourModules.Tutorial.RipostesMade ripostesMade { get { return (Gameplay.BehaviourModules.Tutorial.RipostesMade)GetComponent(7); } }
    /// <summary>
    /// Index 7, the RipostesMade count.
    /// </summary>
    public int RipostesMade { get { return ripostesMade.Value; } }
    public bool hasRipostesMade { get { return HasComponent(7); } }

    public TutorialEntity AddRipostesMade(int newValue) {
        var index = 7;
        var component = (Gameplay.BehaviourModules.Tutorial.RipostesMade)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.RipostesMade));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public TutorialEntity ReplaceRipostesMade(int newValue) {
        var index = 7;
        var component = (Gameplay.BehaviourModules.Tutorial.RipostesMade)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.RipostesMade));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public TutorialEntity RemoveRipostesMade() {
        RemoveComponent(7);
        return this;
    }
}

public sealed partial class TutorialEntity {

    public Gameplay.BehaviourModules.Tutorial.ScenarioId scenarioId { get { return (Gameplay.BehaviourModules.Tutorial.ScenarioId)GetComponent(8); } }
    /// <summary>
    /// Index 8 holds a DialogScenarioId rather than a count.
    /// </summary>
    public Assets.CodeBase.StaticData.EntityIds.DialogScenarioId ScenarioId { get { return scenarioId.Value; } }
    public bool hasScenarioId { get { return HasComponent(8); } }

    /// <summary>
    /// Index 8 sits just before StackingBleed at 9, because "ScenarioId" sorts ahead of
    /// "StackingBleed".
    /// </summary>
    public TutorialEntity AddScenarioId(Assets.CodeBase.StaticData.EntityIds.DialogScenarioId newValue) {
        var index = 8;
        var component = (Gameplay.BehaviourModules.Tutorial.ScenarioId)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.ScenarioId));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public TutorialEntity ReplaceScenarioId(Assets.CodeBase.StaticData.EntityIds.DialogScenarioId newValue) {
        var index = 8;
        var component = (Gameplay.BehaviourModules.Tutorial.ScenarioId)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.ScenarioId));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public TutorialEntity RemoveScenarioId() {
        RemoveComponent(8);
        return this;
    }
}

public sealed partial class TutorialEntity {

    /// <summary>
    /// Index 10, not 9, because the StackingBleed flag sorts between ScenarioId and
    /// StrongStrikesMade.
    /// </summary>
    public Gameplay.BehaviourModules.Tutorial.StrongStrikesMade strongStrikesMade { get { return (Gameplay.BehaviourModules.Tutorial.StrongStrikesMade)GetComponent(10); } }
    public int StrongStrikesMade { get { return strongStrikesMade.Value; } }
    public bool hasStrongStrikesMade { get { return HasComponent(10); } }

    public TutorialEntity AddStrongStrikesMade(int newValue) {
        var index = 10;
        var component = (Gameplay.BehaviourModules.Tutorial.StrongStrikesMade)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.StrongStrikesMade));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public TutorialEntity ReplaceStrongStrikesMade(int newValue) {
        var index = 10;
        var component = (Gameplay.BehaviourModules.Tutorial.StrongStrikesMade)CreateComponent(index, typeof(Gameplay.BehaviourModules.Tutorial.StrongStrikesMade));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Removing returns the instance to the pool for index 10, where a later Add or Replace of this
    /// component can reuse it.
    /// </summary>
    public TutorialEntity RemoveStrongStrikesMade() {
        RemoveComponent(10);
        return this;
    }
}

public sealed partial class TutorialEntity : Entitas.Entity, Common.ToStrings.Abstract.INamedEntity, ITutorialTipsLanguageRefreshEntity {

    /// <summary>
    /// Created on the first ToString call and kept for the entity's lifetime.
    /// </summary>
    Common.ToStrings.Abstract.EntityPrinter _printer;

    public override string ToString() {
        if (_printer == null) {
            _printer = new Common.ToStrings.Abstract.EntityPrinter(this);
        }

        // The cache is cleared on every call, so the text reflects the components present now
        // rather than those present at an earlier call.
        _printer.InvalidateCache();
        return _printer.BuildToString();
    }

    /// <summary>
    /// Names the entity after the type of the array's first entry; for example, an array starting
    /// with a Dialog instance yields "Dialog". The array must not be empty.
    /// </summary>
    public string EntityName(Entitas.IComponent[] components) {
        return ((Type)components[0].GetType()).Name;
    }

    /// <summary>
    /// Gives access to Entitas's own Entity.ToString, which the override above replaces.
    /// </summary>
    public string BaseToString() {
        return base.ToString();
    }
}
