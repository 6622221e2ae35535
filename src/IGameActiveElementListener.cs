/// <summary>
/// Listener called with the game entity and its new Element value.
/// </summary>
public interface IGameActiveElementListener
{
    void OnActiveElement(GameEntity entity, Mechanics.Element value);
}
