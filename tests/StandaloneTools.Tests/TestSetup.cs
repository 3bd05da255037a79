using Xunit;

// The window tests drive Windows Forms message loops, which Mono's Windows Forms runs one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
