using Xunit;

// The program keeps its state in statics (the active account, the engine, the database
// connection), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
