/// <summary>
/// Builds the Entitas Attack context from AttackComponentsLookup's count, names and types, creating
/// AttackEntity instances with safe automatic reference counting, starting at creation index 0.
/// </summary>
public sealed class AttackContext : Entitas.Context<AttackEntity> {

    public AttackContext()
        : base(
            AttackComponentsLookup.TotalComponents,
            0,
            new Entitas.ContextInfo(
                "Attack",
                AttackComponentsLookup.componentNames,
                AttackComponentsLookup.componentTypes
            ),
            entity => new Entitas.SafeAERC(entity),
            () => new AttackEntity()
        )
    {
    }
}
