public sealed partial class BossContext : Entitas.Context<BossEntity> {

    /// <summary>
    /// Hands the base context the component count, a starting creation index of 0, name tables for
    /// debug output, a SafeAERC retain counter per entity and a BossEntity factory.
    /// </summary>
    public BossContext()
        : base(
            BossComponentsLookup.TotalComponents,
            0,
            new Entitas.ContextInfo(
                "Boss",
                BossComponentsLookup.componentNames,
                BossComponentsLookup.componentTypes
            ),
            (entity) => new Entitas.SafeAERC(entity),
            () => new BossEntity()
        ) {
    }
}
