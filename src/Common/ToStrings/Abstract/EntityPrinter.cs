using System.Linq;
using Entitas;

namespace Common.ToStrings.Abstract
{
    /// <summary>
    /// Builds an entity's debug text: the name the entity gives itself, its creation index and its
    /// component names, e.g. "FireDamage_12(Damage, ElementComponent, Id)". The text is kept until
    /// InvalidateCache.
    /// </summary>
    public class EntityPrinter
    {
        private readonly INamedEntity _entity;
        private string _cache;

        public EntityPrinter(INamedEntity entity)
        {
            _entity = entity;
        }

        public void InvalidateCache()
        {
            _cache = null;
        }

        /// <summary>
        /// An entity without components has no name of its own and prints as the Entitas base text.
        /// </summary>
        public string BuildToString()
        {
            if (_cache != null)
                return _cache;

            IComponent[] components = _entity.GetComponents();
            if (components.Length == 0)
                return _cache = _entity.BaseToString();

            string componentNames = string.Join(", ", components.Select(x => x.GetType().Name));
            return _cache = $"{_entity.EntityName(components)}_{_entity.creationIndex}({componentNames})";
        }
    }
}
