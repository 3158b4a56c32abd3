// The engine stand-in keeps one world per process, as the engine does: tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
