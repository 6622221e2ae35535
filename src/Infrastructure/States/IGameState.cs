/*
 * Empty marker interface for game states; it declares no members.
 */
namespace Infrastructure.States
{
    public interface IGameState
    {
    }
}
