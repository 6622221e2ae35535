/*
 * Objects implement Reinitialize so they can be set up again when reused.
 */
namespace CodeBase.Infrastructure.Injection.Pooling
{
    public interface IReinitializable
    {
        void Reinitialize();
    }
}
