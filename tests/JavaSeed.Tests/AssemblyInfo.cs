using Xunit;

// The decompiler's options are static and JavaDecompiler redirects Console.Error while it runs,
// so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
