// The game keeps static state (Data_*, Common, the engine stand-in): tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
