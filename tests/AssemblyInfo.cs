using Xunit;

// The managers and providers are singletons: tests share them, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
