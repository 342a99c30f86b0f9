using System;
using System.IO;
using Xunit;

// The database is named by a process-wide setting, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Minibusiness.Tests
{
    /// <summary>Points MINIBUSINESS_DB at a new database file of the test's own.</summary>
    public abstract class TestDatabase : IDisposable
    {
        readonly string file = Path.Combine(Path.GetTempPath(), "minibusiness-test-" + Guid.NewGuid().ToString("N") + ".db");

        protected TestDatabase()
        {
            Environment.SetEnvironmentVariable("MINIBUSINESS_DB", "Data Source=" + file + ";Pooling=False");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("MINIBUSINESS_DB", null);
            File.Delete(file);
        }
    }
}
