/// <summary>
/// Typed lookups over Entitas entity indexes, added as extension methods on the Game, Affection,
/// Effect, Boss and Attack contexts. Each method fetches an index from its context by a string
/// name, casts it to the index class and key type it expects, and asks for the entities stored
/// under the given key. Methods that return one entity read a PrimaryEntityIndex, which is meant
/// for unique keys. Methods that return a HashSet read an EntityIndex, where many entities can
/// share a key. No state is held here: every call goes straight to indexes the context already
/// owns, so those indexes must be registered under these exact names before any method runs.
/// </summary>
public static class ContextsExtensions
{
	/// <summary>
	/// The string and the generic arguments must match how the AffectableId index was registered.
	/// If the stored index has another class or key type, the explicit cast throws
	/// InvalidCastException. Guid keys compare by value, so two equal Guids find the same entity.
	/// </summary>
	public static GameEntity GetEntityWithAffectableId(this GameContext context, System.Guid Value) { return ((Entitas.PrimaryEntityIndex<GameEntity, System.Guid>)context.GetEntityIndex("AffectableId")).GetEntity(Value); }
	/// <summary>
	/// This uses the same Guid key type as the lookup above, but through the non-unique
	/// AffectableLink index. It therefore returns every game entity linked to that Guid, not a
	/// single entity.
	/// </summary>
	public static System.Collections.Generic.HashSet<GameEntity> GetEntitiesWithAffectableLink(this GameContext context, System.Guid Value) { return ((Entitas.EntityIndex<GameEntity, System.Guid>)context.GetEntityIndex("AffectableLink")).GetEntities(Value); }
	public static AffectionEntity GetEntityWithAffectionId(this AffectionContext context, int Value) { return ((Entitas.PrimaryEntityIndex<AffectionEntity, int>)context.GetEntityIndex("AffectionId")).GetEntity(Value); }
	/// <summary>
	/// The AoeAffection id is unique only within the Effect context. The link lookups below, on
	/// Effect and on Affection, find the entities that point back to such an id.
	/// </summary>
	public static EffectEntity GetEntityWithAoeAffectionId(this EffectContext context, int Value) { return ((Entitas.PrimaryEntityIndex<EffectEntity, int>)context.GetEntityIndex("AoeAffectionId")).GetEntity(Value); }
	/// <summary>
	/// AoeAffectionLink is looked up by the same name in two contexts. Each context keeps its own
	/// indexes, so these two overloads search separate entity pools, and the compiler picks one by
	/// the context type.
	/// </summary>
	public static System.Collections.Generic.HashSet<EffectEntity> GetEntitiesWithAoeAffectionLink(this EffectContext context, int Id) { return ((Entitas.EntityIndex<EffectEntity, int>)context.GetEntityIndex("AoeAffectionLink")).GetEntities(Id); }
	public static System.Collections.Generic.HashSet<AffectionEntity> GetEntitiesWithAoeAffectionLink(this AffectionContext context, int Id) { return ((Entitas.EntityIndex<AffectionEntity, int>)context.GetEntityIndex("AoeAffectionLink")).GetEntities(Id); }
	/// <summary>
	/// This is the only lookup on the Boss context. Artifact links are read from the Effect context
	/// on the next line.
	/// </summary>
	public static BossEntity GetEntityWithArtifactId(this BossContext context, int Value) { return ((Entitas.PrimaryEntityIndex<BossEntity, int>)context.GetEntityIndex("ArtifactId")).GetEntity(Value); }
	public static System.Collections.Generic.HashSet<EffectEntity> GetEntitiesWithArtifactLink(this EffectContext context, int Value) { return ((Entitas.EntityIndex<EffectEntity, int>)context.GetEntityIndex("ArtifactLink")).GetEntities(Value); }
	public static EffectEntity GetEntityWithAttackId(this EffectContext context, int Value) { return ((Entitas.PrimaryEntityIndex<EffectEntity, int>)context.GetEntityIndex("AttackId")).GetEntity(Value); }
	/// <summary>
	/// AttackLink exists in both Effect and Affection. Renaming the index requires changing both
	/// string literals, or the lookups fail at run time rather than at compile time.
	/// </summary>
	public static System.Collections.Generic.HashSet<EffectEntity> GetEntitiesWithAttackLink(this EffectContext context, int Id) { return ((Entitas.EntityIndex<EffectEntity, int>)context.GetEntityIndex("AttackLink")).GetEntities(Id); }
	public static System.Collections.Generic.HashSet<AffectionEntity> GetEntitiesWithAttackLink(this AffectionContext context, int Id) { return ((Entitas.EntityIndex<AffectionEntity, int>)context.GetEntityIndex("AttackLink")).GetEntities(Id); }
	/// <summary>
	/// DirectedAttackId is a unique int key. PregeneratedDirectedAttackId, further down, uses the
	/// same key type through a non-unique index and returns a set.
	/// </summary>
	public static GameEntity GetEntityWithDirectedAttackId(this GameContext context, int Value) { return ((Entitas.PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex("DirectedAttackId")).GetEntity(Value); }
	public static EffectEntity GetEntityWithEffectId(this EffectContext context, int Value) { return ((Entitas.PrimaryEntityIndex<EffectEntity, int>)context.GetEntityIndex("EffectId")).GetEntity(Value); }
	/// <summary>
	/// EffectLink is registered on three contexts: Effect, Affection and Game. One effect id can be
	/// queried in each to gather all entities tied to it.
	/// </summary>
	public static System.Collections.Generic.HashSet<EffectEntity> GetEntitiesWithEffectLink(this EffectContext context, int Id) { return ((Entitas.EntityIndex<EffectEntity, int>)context.GetEntityIndex("EffectLink")).GetEntities(Id); }
	public static System.Collections.Generic.HashSet<AffectionEntity> GetEntitiesWithEffectLink(this AffectionContext context, int Id) { return ((Entitas.EntityIndex<AffectionEntity, int>)context.GetEntityIndex("EffectLink")).GetEntities(Id); }
	public static System.Collections.Generic.HashSet<GameEntity> GetEntitiesWithEffectLink(this GameContext context, int Id) { return ((Entitas.EntityIndex<GameEntity, int>)context.GetEntityIndex("EffectLink")).GetEntities(Id); }
	/// <summary>
	/// EntityLink is read here from Game and below from Attack. A game entity's id can find both
	/// linked game entities and linked attacks.
	/// </summary>
	public static System.Collections.Generic.HashSet<GameEntity> GetEntitiesWithEntityLink(this GameContext context, int Id) { return ((Entitas.EntityIndex<GameEntity, int>)context.GetEntityIndex("EntityLink")).GetEntities(Id); }
	public static System.Collections.Generic.HashSet<AttackEntity> GetEntitiesWithEntityLink(this AttackContext context, int Id) { return ((Entitas.EntityIndex<AttackEntity, int>)context.GetEntityIndex("EntityLink")).GetEntities(Id); }
	public static GameEntity GetEntityWithFxId(this GameContext context, int Value) { return ((Entitas.PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex("FxId")).GetEntity(Value); }
	public static System.Collections.Generic.HashSet<EffectEntity> GetEntitiesWithFxLink(this EffectContext context, int Value) { return ((Entitas.EntityIndex<EffectEntity, int>)context.GetEntityIndex("FxLink")).GetEntities(Value); }
	/// <summary>
	/// The name "Id" is shared by Game and Attack. For example, calling GetEntityWithId with 5 on
	/// the game context and with 5 on the attack context reads two different indexes and can return
	/// two unrelated entities.
	/// </summary>
	public static GameEntity GetEntityWithId(this GameContext context, int Value) { return ((Entitas.PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex("Id")).GetEntity(Value); }
	public static AttackEntity GetEntityWithId(this AttackContext context, int Value) { return ((Entitas.PrimaryEntityIndex<AttackEntity, int>)context.GetEntityIndex("Id")).GetEntity(Value); }
	/// <summary>
	/// ItemId is non-unique and Guid-keyed in both Affection and Effect. One item can own many
	/// affections and many effects.
	/// </summary>
	public static System.Collections.Generic.HashSet<AffectionEntity> GetEntitiesWithItemId(this AffectionContext context, System.Guid Value) { return ((Entitas.EntityIndex<AffectionEntity, System.Guid>)context.GetEntityIndex("ItemId")).GetEntities(Value); }
	public static System.Collections.Generic.HashSet<EffectEntity> GetEntitiesWithItemId(this EffectContext context, System.Guid Value) { return ((Entitas.EntityIndex<EffectEntity, System.Guid>)context.GetEntityIndex("ItemId")).GetEntities(Value); }
	/// <summary>
	/// Unlike DirectedAttackId above, this index allows several game entities per key and returns
	/// them as a set.
	/// </summary>
	public static System.Collections.Generic.HashSet<GameEntity> GetEntitiesWithPregeneratedDirectedAttackId(this GameContext context, int Value) { return ((Entitas.EntityIndex<GameEntity, int>)context.GetEntityIndex("PregeneratedDirectedAttackId")).GetEntities(Value); }
	/// <summary>
	/// Producer is keyed by IAffectable in all four contexts. The key equality used when the index
	/// was built decides which entities match the object passed in.
	/// </summary>
	public static System.Collections.Generic.HashSet<EffectEntity> GetEntitiesWithProducer(this EffectContext context, Assets.CodeBase.Gameplay.Mechanics.IAffectable Value) { return ((Entitas.EntityIndex<EffectEntity, Assets.CodeBase.Gameplay.Mechanics.IAffectable>)context.GetEntityIndex("Producer")).GetEntities(Value); }
	public static System.Collections.Generic.HashSet<AttackEntity> GetEntitiesWithProducer(this AttackContext context, Assets.CodeBase.Gameplay.Mechanics.IAffectable Value) { return ((Entitas.EntityIndex<AttackEntity, Assets.CodeBase.Gameplay.Mechanics.IAffectable>)context.GetEntityIndex("Producer")).GetEntities(Value); }
	public static System.Collections.Generic.HashSet<AffectionEntity> GetEntitiesWithProducer(this AffectionContext context, Assets.CodeBase.Gameplay.Mechanics.IAffectable Value) { return ((Entitas.EntityIndex<AffectionEntity, Assets.CodeBase.Gameplay.Mechanics.IAffectable>)context.GetEntityIndex("Producer")).GetEntities(Value); }
	public static System.Collections.Generic.HashSet<GameEntity> GetEntitiesWithProducer(this GameContext context, Assets.CodeBase.Gameplay.Mechanics.IAffectable Value) { return ((Entitas.EntityIndex<GameEntity, Assets.CodeBase.Gameplay.Mechanics.IAffectable>)context.GetEntityIndex("Producer")).GetEntities(Value); }
	/// <summary>
	/// SpellId is a unique key on the Game context. The four SpellLink overloads that follow return
	/// the Effect, Game, Affection and Attack entities that carry that spell id.
	/// </summary>
	public static GameEntity GetEntityWithSpellId(this GameContext context, int Value) { return ((Entitas.PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex("SpellId")).GetEntity(Value); }
	public static System.Collections.Generic.HashSet<EffectEntity> GetEntitiesWithSpellLink(this EffectContext context, int Value) { return ((Entitas.EntityIndex<EffectEntity, int>)context.GetEntityIndex("SpellLink")).GetEntities(Value); }
	public static System.Collections.Generic.HashSet<GameEntity> GetEntitiesWithSpellLink(this GameContext context, int Value) { return ((Entitas.EntityIndex<GameEntity, int>)context.GetEntityIndex("SpellLink")).GetEntities(Value); }
	public static System.Collections.Generic.HashSet<AffectionEntity> GetEntitiesWithSpellLink(this AffectionContext context, int Value) { return ((Entitas.EntityIndex<AffectionEntity, int>)context.GetEntityIndex("SpellLink")).GetEntities(Value); }
	public static System.Collections.Generic.HashSet<AttackEntity> GetEntitiesWithSpellLink(this AttackContext context, int Value) { return ((Entitas.EntityIndex<AttackEntity, int>)context.GetEntityIndex("SpellLink")).GetEntities(Value); }
	/// <summary>
	/// Target uses the same IAffectable key type as Producer, so one affectable object can be
	/// queried both as the source of entities and as their target across the four contexts.
	/// </summary>
	public static System.Collections.Generic.HashSet<EffectEntity> GetEntitiesWithTarget(this EffectContext context, Assets.CodeBase.Gameplay.Mechanics.IAffectable Value) { return ((Entitas.EntityIndex<EffectEntity, Assets.CodeBase.Gameplay.Mechanics.IAffectable>)context.GetEntityIndex("Target")).GetEntities(Value); }
	public static System.Collections.Generic.HashSet<AttackEntity> GetEntitiesWithTarget(this AttackContext context, Assets.CodeBase.Gameplay.Mechanics.IAffectable Value) { return ((Entitas.EntityIndex<AttackEntity, Assets.CodeBase.Gameplay.Mechanics.IAffectable>)context.GetEntityIndex("Target")).GetEntities(Value); }
	public static System.Collections.Generic.HashSet<AffectionEntity> GetEntitiesWithTarget(this AffectionContext context, Assets.CodeBase.Gameplay.Mechanics.IAffectable Value) { return ((Entitas.EntityIndex<AffectionEntity, Assets.CodeBase.Gameplay.Mechanics.IAffectable>)context.GetEntityIndex("Target")).GetEntities(Value); }
	public static System.Collections.Generic.HashSet<GameEntity> GetEntitiesWithTarget(this GameContext context, Assets.CodeBase.Gameplay.Mechanics.IAffectable Value) { return ((Entitas.EntityIndex<GameEntity, Assets.CodeBase.Gameplay.Mechanics.IAffectable>)context.GetEntityIndex("Target")).GetEntities(Value); }
}
