using Xunit;

// The engine stand-in, the Entitas contexts and the project context are process-wide, as in the engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
