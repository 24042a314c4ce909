using Xunit;

// The engine stand-in is one global world (objects, time, PlayerPrefs): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
