using Xunit;

namespace Tests
{
    public class SchemaTests
    {
        [Fact]
        public void MainSchemaCreatesTheDatabase()
        {
            string db = TestDb.Create("main", "db/main.sql");
            Assert.Equal(2000, TestDb.Scalar(db, "select max(db_updates_ver) from db_updates"));
        }
    }
}
