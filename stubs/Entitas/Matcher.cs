// Working replacement of Entitas (written from the calls in src/): matchers that select entities by their components.
using System.Collections.Generic;
using System.Linq;

namespace Entitas
{
    /// <summary>
    /// Matchers are built by a static AllOf or AnyOf call and narrowed by chained AnyOf and NoneOf
    /// calls that change that same instance; each index list is kept sorted and free of duplicates,
    /// and the merged indices are cached until such a call resets them.
    /// </summary>
    public interface IMatcher<TEntity> where TEntity : class, IEntity
    {
        int[] indices { get; }
        bool Matches(TEntity entity);
    }

    public interface ICompoundMatcher<TEntity> : IMatcher<TEntity> where TEntity : class, IEntity
    {
        int[] allOfIndices { get; }
        int[] anyOfIndices { get; }
        int[] noneOfIndices { get; }
    }

    public interface INoneOfMatcher<TEntity> : ICompoundMatcher<TEntity> where TEntity : class, IEntity
    {
    }

    public interface IAnyOfMatcher<TEntity> : INoneOfMatcher<TEntity> where TEntity : class, IEntity
    {
        INoneOfMatcher<TEntity> NoneOf(params int[] indices);
        INoneOfMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] matchers);
    }

    public interface IAllOfMatcher<TEntity> : IAnyOfMatcher<TEntity> where TEntity : class, IEntity
    {
        IAnyOfMatcher<TEntity> AnyOf(params int[] indices);
        IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers);
    }

    public class Matcher<TEntity> : IAllOfMatcher<TEntity> where TEntity : class, IEntity
    {
        static readonly int[] Empty = new int[0];

        /// <summary>
        /// In this stub an unset list is an empty array, so allOfIndices, anyOfIndices and
        /// noneOfIndices never return null, whereas Entitas leaves an unset list null.
        /// </summary>
        int[] _allOfIndices = Empty;
        int[] _anyOfIndices = Empty;
        int[] _noneOfIndices = Empty;
        int[] _indices;

        public string[] componentNames { get; set; }

        Matcher()
        {
        }

        public int[] allOfIndices { get { return _allOfIndices; } }
        public int[] anyOfIndices { get { return _anyOfIndices; } }
        public int[] noneOfIndices { get { return _noneOfIndices; } }

        // Every index this matcher looks at: the context updates a group when one of them changes.
        public int[] indices
        {
            get
            {
                if (_indices == null)
                {
                    _indices = Distinct(_allOfIndices.Concat(_anyOfIndices).Concat(_noneOfIndices));
                }

                return _indices;
            }
        }

        public static IAllOfMatcher<TEntity> AllOf(params int[] indices)
        {
            return new Matcher<TEntity> { _allOfIndices = Distinct(indices) };
        }

        public static IAllOfMatcher<TEntity> AllOf(params IMatcher<TEntity>[] matchers)
        {
            var matcher = (Matcher<TEntity>)AllOf(MergeIndices(matchers));
            matcher.componentNames = NamesFrom(matchers);
            return matcher;
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params int[] indices)
        {
            return new Matcher<TEntity> { _anyOfIndices = Distinct(indices) };
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers)
        {
            var matcher = (Matcher<TEntity>)AnyOf(MergeIndices(matchers));
            matcher.componentNames = NamesFrom(matchers);
            return matcher;
        }

        IAnyOfMatcher<TEntity> IAllOfMatcher<TEntity>.AnyOf(params int[] indices)
        {
            _anyOfIndices = Distinct(indices);
            _indices = null;
            return this;
        }

        IAnyOfMatcher<TEntity> IAllOfMatcher<TEntity>.AnyOf(params IMatcher<TEntity>[] matchers)
        {
            componentNames = componentNames ?? NamesFrom(matchers);
            return ((IAllOfMatcher<TEntity>)this).AnyOf(MergeIndices(matchers));
        }

        public INoneOfMatcher<TEntity> NoneOf(params int[] indices)
        {
            _noneOfIndices = Distinct(indices);
            _indices = null;
            return this;
        }

        public INoneOfMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] matchers)
        {
            componentNames = componentNames ?? NamesFrom(matchers);
            return NoneOf(MergeIndices(matchers));
        }

        public bool Matches(TEntity entity)
        {
            return (_allOfIndices.Length == 0 || entity.HasComponents(_allOfIndices))
                && (_anyOfIndices.Length == 0 || entity.HasAnyComponent(_anyOfIndices))
                && (_noneOfIndices.Length == 0 || !entity.HasAnyComponent(_noneOfIndices));
        }

        public override bool Equals(object obj)
        {
            var other = obj as Matcher<TEntity>;
            return other != null
                && _allOfIndices.SequenceEqual(other._allOfIndices)
                && _anyOfIndices.SequenceEqual(other._anyOfIndices)
                && _noneOfIndices.SequenceEqual(other._noneOfIndices);
        }

        public override int GetHashCode()
        {
            int hash = 17;
            foreach (var i in _allOfIndices)
            {
                hash = hash * 31 + i;
            }
            hash = hash * 31 + 1000003;
            foreach (var i in _anyOfIndices)
            {
                hash = hash * 31 + i;
            }
            hash = hash * 31 + 1000033;
            foreach (var i in _noneOfIndices)
            {
                hash = hash * 31 + i;
            }

            return hash;
        }

        public override string ToString()
        {
            var parts = new List<string>();
            if (_allOfIndices.Length > 0)
            {
                parts.Add("AllOf(" + Names(_allOfIndices) + ")");
            }
            if (_anyOfIndices.Length > 0)
            {
                parts.Add("AnyOf(" + Names(_anyOfIndices) + ")");
            }
            if (_noneOfIndices.Length > 0)
            {
                parts.Add("NoneOf(" + Names(_noneOfIndices) + ")");
            }

            return string.Join(".", parts);
        }

        string Names(int[] indices)
        {
            return string.Join(", ", indices.Select(i => componentNames != null && i < componentNames.Length ? componentNames[i] : i.ToString()));
        }

        static int[] Distinct(IEnumerable<int> indices)
        {
            return indices.Distinct().OrderBy(i => i).ToArray();
        }

        // Each matcher given must stand for exactly one component.
        static int[] MergeIndices(IMatcher<TEntity>[] matchers)
        {
            var indices = new int[matchers.Length];
            for (int i = 0; i < matchers.Length; i++)
            {
                if (matchers[i].indices.Length != 1)
                {
                    // Entitas throws MatcherException here, while this stub throws a plain
                    // EntitasException.
                    throw new EntitasException("matcher.indices.Length must be 1 but was " + matchers[i].indices.Length, "Combine matchers made of one component each.");
                }
                indices[i] = matchers[i].indices[0];
            }

            return indices;
        }

        static string[] NamesFrom(IMatcher<TEntity>[] matchers)
        {
            foreach (var m in matchers)
            {
                var names = (m as Matcher<TEntity>)?.componentNames;
                if (names != null)
                {
                    return names;
                }
            }

            return null;
        }
    }
}
