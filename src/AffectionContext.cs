/*
 * Builds the Affection entity context from the lookup's component count, names and types, using
 * SafeAERC reference counting.
 */
using Entitas;

public sealed class AffectionContext : Entitas.Context<AffectionEntity> {

    public AffectionContext() : base(AffectionComponentsLookup.TotalComponents, 0, new Entitas.ContextInfo("Affection", AffectionComponentsLookup.componentNames, AffectionComponentsLookup.componentTypes), (entity) => new Entitas.SafeAERC(entity), () => new AffectionEntity()) {
    }
}
