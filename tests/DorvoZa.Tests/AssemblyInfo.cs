using Xunit;

// WinForms under Mono keeps one UI thread state: test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
