/*
 * Entitas entity with reference counting that can build a name from its components.
 */
using Entitas;

namespace Common.ToStrings.Abstract
{
    public interface INamedEntity : IEntity, IAERC
    {
        string EntityName(IComponent[] components);
        string BaseToString();
    }
}
