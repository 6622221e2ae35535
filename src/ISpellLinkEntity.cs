/// <summary>
/// Contract for entities holding a SpellLink value.
/// </summary>
public interface ISpellLinkEntity<out TEntity> : Entitas.IEntity, Entitas.IAERC where TEntity : Entitas.IEntity
{
    int SpellLink { get; }
    Gameplay.Components.SpellLink spellLink { get; }
    bool hasSpellLink { get; }

    TEntity AddSpellLink(int newValue);
    TEntity ReplaceSpellLink(int newValue);
    TEntity RemoveSpellLink();
}
