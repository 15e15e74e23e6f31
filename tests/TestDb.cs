using System;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;

namespace Tests
{
    // Creates a fresh database on the local Firebird server from the schema scripts that ship in db/.
    public static class TestDb
    {
        public static readonly string Root = FindRoot();

        static string FindRoot()
        {
            string d = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(d, "Suite.slnx"))) d = Path.GetDirectoryName(d);
            return d;
        }

        public static string ConnectionString(string dbPath)
        {
            return "User=SYSDBA;Password=masterkey;Database=" + dbPath + ";Dialect=3;Charset=UTF8;Pooling=false";
        }

        // Returns the database path in the form the programs keep in their settings: localhost:/file.
        public static string Create(string name, params string[] schemaFiles)
        {
            string dbPath = "localhost:/tmp/suite-tests/" + name + "-" + Guid.NewGuid().ToString("N") + ".fdb";
            FbConnection.CreateDatabase(ConnectionString(dbPath), 8192, true, true);
            using (FbConnection con = new FbConnection(ConnectionString(dbPath)))
            {
                con.Open();
                foreach (string f in schemaFiles)
                {
                    FbScript script = new FbScript(File.ReadAllText(Path.Combine(Root, f)));
                    script.Parse();
                    FbBatchExecution batch = new FbBatchExecution(con);
                    batch.AppendSqlStatements(script);
                    batch.Execute(true);
                }
            }
            return dbPath;
        }

        public static object Scalar(string dbPath, string sql)
        {
            using (FbConnection con = new FbConnection(ConnectionString(dbPath)))
            {
                con.Open();
                return new FbCommand(sql, con).ExecuteScalar();
            }
        }
    }
}
