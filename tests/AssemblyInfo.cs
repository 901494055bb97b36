using Xunit;

// the service client and its stand-in keep process-wide state: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]
