// The stand-in engine is one global state: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
