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
        // TeardownTests leave the process torn down (menu left, app quit), so they come last.
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections) =>
            collections.OrderBy(c => c.DisplayName.EndsWith(".TeardownTests")).ThenBy(c => c.DisplayName, System.StringComparer.Ordinal);
    }

    // For a class whose tests go on from where the one before left: in the order they are written.
    public class AsWritten : Xunit.Sdk.ITestCaseOrderer
    {
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase =>
            testCases.OrderBy(t => ((IReflectionMethodInfo)t.TestMethod.Method).MethodInfo.MetadataToken);
    }
}
