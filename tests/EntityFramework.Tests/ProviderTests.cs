using System.Data.Entity;
using System.Linq;
using Xunit;

namespace EntityFramework.Tests
{
    /// <summary>
    /// The provider rules the jobs rest on (stubs/SqlServerCe, standing in for SQL Server Compact's EF6 provider).
    /// </summary>
    public class ProviderTests
    {
        public class Probe
        {
            public int ID { get; set; }
            public string Name { get; set; }
        }

        public class ProbeContext : DbContext
        {
            public DbSet<Probe> Probes { get; set; }
        }

        [Fact]
        public void FirstUseCreatesTheDatabaseAndASecondContextFindsIt()
        {
            using (var context = new ProbeContext())
            {
                context.Database.Delete();
            }
            var first = new Probe { Name = "first" };
            var second = new Probe { Name = "second" };
            using (var context = new ProbeContext())
            {
                context.Probes.Add(first);
                context.SaveChanges();
                context.Probes.Add(second);
                context.SaveChanges();
            }
            Assert.True(first.ID > 0);
            Assert.True(second.ID > first.ID);

            using (var context = new ProbeContext())
            {
                context.Database.Initialize(true);
                Assert.Equal(new[] { "first", "second" }, context.Probes.OrderBy(p => p.ID).Select(p => p.Name).ToArray());
            }
        }
    }
}
