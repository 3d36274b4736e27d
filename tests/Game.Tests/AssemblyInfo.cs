using Xunit;

// The engine stand-in is static: tests run one at a time, each from Host.Reset().
[assembly: CollectionBehavior(DisableTestParallelization = true)]
