using Xunit;

// Windows Forms tests run in parallel crash Mono now and then, and the add-in's model is a singleton.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
