using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

// The engine stand-in, the Entitas contexts and the project context are process-wide, as in the engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
// So the classes, which share that state, always meet it in the same order.
[assembly: TestCollectionOrderer("Game.Tests.ByName", "Game.Tests")]

namespace Game.Tests
{
    public class ByName : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections) =>
            collections.OrderBy(c => c.DisplayName, System.StringComparer.Ordinal);
    }
}
