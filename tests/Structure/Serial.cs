// DBA keeps the file contents it reads in one static cache (Dictionary and List, not thread-safe), and
// Helper.LastOpenendWithDmsVersion is static too: the database tests run one after the other.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
