using Xunit;

// Tests share the engine's static state (prefs, scenes, singletons): one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
