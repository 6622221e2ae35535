/*
 * Like AttackEntityRequest, but the id is looked up in the shared game context each time Entity is
 * read.
 */
namespace CodeBase.Common.Entities
{
    public class GameEntityRequest
    {
        private readonly int _id;

        public GameEntity Entity => Contexts.sharedInstance.game.GetEntityWithId(_id);
    
        public GameEntityRequest(int id)
        {
            _id = id;
        }
    }
}
