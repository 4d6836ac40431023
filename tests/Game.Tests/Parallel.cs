// The tests share the engine stand-in's statics and the game's singletons, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
