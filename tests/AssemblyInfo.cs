using Xunit;

// The parts share static service containers and each test may start a reader stand-in, so tests
// run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
