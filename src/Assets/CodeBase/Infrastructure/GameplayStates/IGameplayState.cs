/*
 * Marker interface with no members that only tags gameplay state types.
 */
namespace Assets.CodeBase.Infrastructure.GameplayStates
{
    public interface IGameplayState
    {
    }
}
