using Xunit;

// The tests share one database: run them one class at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
