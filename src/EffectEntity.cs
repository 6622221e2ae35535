/*
 * Adds shared component instances and debug text output to the partial EffectEntity. ToString
 * keeps one printer per entity and rebuilds its string on every call. EntityName turns a component
 * array into a short label: the first EffectId or Kind component in the array decides the label,
 * and the presence of other component types, matched by simple type name, refines it. BaseToString
 * gives access to the inherited ToString that the override replaces.
 */
using System.Linq;
using Entitas;
using EffectComponents = Gameplay.EffectProcessing.Common.EffectComponents;
using GameplayComponents = Gameplay.Components;
using Attacks = Gameplay.Combat.Attacks;
using Affection = Gameplay.EffectProcessing.Affection;
using Parry = Gameplay.Combat.Parry;


public sealed partial class EffectEntity
{
    /// <summary>
    /// Each field holds one static instance per component type, shared by all EffectEntity objects,
    /// so any state set on one of these instances is seen by every entity that uses it.
    /// </summary>
    private static readonly EffectComponents.AffectedAsInitiator affectedAsInitiatorComponent = new EffectComponents.AffectedAsInitiator();
    private static readonly EffectComponents.Affected affectedComponent = new EffectComponents.Affected();
    private static readonly EffectComponents.AffectingWithoutTarget affectingWithoutTargetComponent = new EffectComponents.AffectingWithoutTarget();
    private static readonly EffectComponents.AppliedEffect appliedEffectComponent = new EffectComponents.AppliedEffect();
    private static readonly GameplayComponents.Destructed destructedComponent = new GameplayComponents.Destructed();
    private static readonly GameplayComponents.EnchantEffect enchantEffectComponent = new GameplayComponents.EnchantEffect();
    private static readonly GameplayComponents.HeroWeaponFx heroWeaponFxComponent = new GameplayComponents.HeroWeaponFx();
    private static readonly EffectComponents.IconHidden iconHiddenComponent = new EffectComponents.IconHidden();
    private static readonly EffectComponents.Initiator initiatorComponent = new EffectComponents.Initiator();
    private static readonly GameplayComponents.NailedPointIgnored nailedPointIgnoredComponent = new GameplayComponents.NailedPointIgnored();
    private static readonly Parry.ParryComponent parryComponent = new Parry.ParryComponent();
    private static readonly EffectComponents.Percentage percentageComponent = new EffectComponents.Percentage();
    private static readonly EffectComponents.Permanent permanentComponent = new EffectComponents.Permanent();
    private static readonly EffectComponents.RemainReadyAfterProcessed remainReadyAfterProcessedComponent = new EffectComponents.RemainReadyAfterProcessed();
    private static readonly EffectComponents.ReversalStatusStays reversalStatusStaysComponent = new EffectComponents.ReversalStatusStays();
    private static readonly EffectComponents.Reversible reversibleComponent = new EffectComponents.Reversible();
    private static readonly EffectComponents.SpawningNewSupressed spawningNewSupressedComponent = new EffectComponents.SpawningNewSupressed();
    private static readonly Attacks.StrongAttack strongAttackComponent = new Attacks.StrongAttack();
    private static readonly EffectComponents.Unapplied unappliedComponent = new EffectComponents.Unapplied();
    private static readonly Affection.ValueHidden valueHiddenComponent = new Affection.ValueHidden();
    private static readonly GameplayComponents.VibranceEffectComponent vibranceEffectComponent = new GameplayComponents.VibranceEffectComponent();

    #region Printing

    /// <summary>
    /// Created on the first ToString call and reused afterwards.
    /// </summary>
    Common.ToStrings.Abstract.EntityPrinter _printer;

    public override string ToString() {
        if (_printer == null)
            _printer = new Common.ToStrings.Abstract.EntityPrinter(this);

        // The cache is cleared first so that the output reflects the entity's current components
        // and not a string built earlier.
        _printer.InvalidateCache();
        return _printer.BuildToString();
    }

    /// <summary>
    /// Expects at least one component, since the fallback reads components[0]. Array order matters:
    /// for [Kind, EffectId] the Kind label is returned before EffectId is reached.
    /// </summary>
    public string EntityName(IComponent[] components) {
        foreach (var component in components)
        {
            var name = component.GetType().Name;

            string baseName = null;
            switch (name)
            {
                case nameof(EffectId):
                    baseName = "Effect";
                    // There is a prototype - add element name if any
                    // Otherwise print plain effect id
                    if (AnyWith(nameof(Prototype),components))
                    {
                        // The presence checks look at the passed array, while Element and
                        // Prototype are read from this entity's own members.
                        if (AnyWith(nameof(Attacks.ElementComponent), components))
                            baseName = $"{Element}{Prototype}";
                        else
                            baseName = Prototype.ToString();
                    }
                    break;
                case nameof(EffectComponents.Kind):
                    // Returns at once, so the Applied and Parry checks below never apply to a Kind
                    // label.
                    return $"{Kind}";
            }
            
            // Components that match neither case leave baseName null and are skipped.
            if(baseName == null) continue;
            
            // Checks run in priority order: Applied beats Parry, and Parry beats ParryWindow. For
            // example, EffectId, Prototype and AppliedEffect together give "Applied" followed by
            // the prototype text.
            if (AnyWith(nameof(EffectComponents.AppliedEffect),components)) return $"Applied{baseName}";
            if (AnyWith(nameof(Parry.ParryComponent),components)) return $"Parry";
            if (AnyWith("ParryWindow",components)) return $"ParryWindow";
            // The label keeps a trailing space after the closing parenthesis.
            return $"{baseName} (EffectId:{EffectId}) ";
        }

        // Reached only when no component is an EffectId or Kind.
        return components[0].GetType().Name;
    }

    /// <summary>
    /// Compares simple type names only, so types with the same name in different namespaces also
    /// match.
    /// </summary>
    private bool AnyWith(string name, IComponent[] @in) =>
        @in.Any(x => x.GetType().Name == name);

    public string BaseToString() => base.ToString();

    #endregion
}
