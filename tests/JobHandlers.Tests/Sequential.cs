using Xunit;

// The tests share one process-wide setting (the stand-in's data folder, DOCSERVER_DATA), so their classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
