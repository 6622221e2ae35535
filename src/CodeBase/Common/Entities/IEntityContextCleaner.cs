/*
 * Exposes a single CleanupAll call for the entity context.
 */
namespace CodeBase.Common.Entities
{
    public interface IEntityContextCleaner
    {
        void CleanupAll();
    }
}
