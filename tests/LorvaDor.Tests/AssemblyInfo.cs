// The tests share one MariaDB database; they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
