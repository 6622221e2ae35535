/*
 * Stores only an attack entity id; Entity looks it up in the shared attack context on each access
 * instead of caching it.
 */
namespace CodeBase.Common.Entities
{
    public class AttackEntityRequest
    {
        private readonly int _id;

        public AttackEntity Entity => Contexts.sharedInstance.attack.GetEntityWithId(_id);
    
        public AttackEntityRequest(int id)
        {
            _id = id;
        }
    }
}
