using Xunit;

// Config and the remoting channels are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
