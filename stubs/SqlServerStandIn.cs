// Stand-in for the CadTracker database on SQL Server, which can't be had here. A DbConnection for
// DataBaseDataContext(IDbConnection) that keeps the database in a SQLite file through
// Mono.Data.Sqlite: it makes the tables of the mapping when they are missing, and hands the T-SQL
// that LINQ to SQL sends to SQLite, changing only what SQLite reads differently.
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Dravidor.Cooperative.DalLinq.Stubs
{
    public class SqlServerStandIn : DbConnection
    {
        // LastChanged as DateTime ticks, the form that DateTimeFormat=Ticks reads and writes.
        private const string Now = "CAST((julianday('now') - 1721425.5) * 864000000000 AS INTEGER)";

        private const string Columns =
            "Number VARCHAR(20) NOT NULL CHECK (length(Number) <= 20), " +
            "Name VARCHAR(255) NOT NULL CHECK (length(Name) <= 255), " +
            "InternalName VARCHAR(255) NOT NULL CHECK (length(InternalName) <= 255), " +
            "FolderType TINYINT NOT NULL, " +
            "Folder VARCHAR(255) NOT NULL CHECK (length(Folder) <= 255), ";

        // Each update gets a new LastChanged, later than the one it replaces, as a version must.
        private const string Schema =
            "PRAGMA foreign_keys = ON; " +
            "CREATE TABLE IF NOT EXISTS ProjectBase (Id UNIQUEIDENTIFIER NOT NULL PRIMARY KEY, " + Columns +
            "IsArchived BIT NOT NULL, LastChanged DATETIME NOT NULL DEFAULT (" + Now + ")); " +
            "CREATE TABLE IF NOT EXISTS JobBase (Id UNIQUEIDENTIFIER NOT NULL PRIMARY KEY, " +
            "ProjectId UNIQUEIDENTIFIER NOT NULL REFERENCES ProjectBase (Id) ON DELETE CASCADE, " + Columns +
            "LastChanged DATETIME NOT NULL DEFAULT (" + Now + ")); " +
            "CREATE TRIGGER IF NOT EXISTS ProjectBaseChanged AFTER UPDATE ON ProjectBase BEGIN UPDATE ProjectBase " +
            "SET LastChanged = max(" + Now + ", OLD.LastChanged + 1) WHERE Id = NEW.Id; END; " +
            "CREATE TRIGGER IF NOT EXISTS JobBaseChanged AFTER UPDATE ON JobBase BEGIN UPDATE JobBase " +
            "SET LastChanged = max(" + Now + ", OLD.LastChanged + 1) WHERE Id = NEW.Id; END;";

        private readonly SqliteConnection inner;

        public SqlServerStandIn(string path)
        {
            this.inner = new SqliteConnection("Data Source=" + path + ";DateTimeFormat=Ticks");
        }

        public override string ConnectionString
        {
            get { return this.inner.ConnectionString; }
            // Setting the connection string always throws here, unlike SqlConnection, which
            // accepts a new one while closed.
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Database and DataSource throw here, where SqlConnection returns the names from its
        /// connection string.
        /// </summary>
        public override string Database => throw new NotSupportedException();

        public override string DataSource => throw new NotSupportedException();

        // A version after SQL Server 2005, so LINQ to SQL writes SQL for 2008 and later.
        public override string ServerVersion => "10.50.0000";

        public override ConnectionState State => this.inner.State;

        public override void ChangeDatabase(string databaseName) => throw new NotSupportedException();

        public override void Open()
        {
            // Unlike SqlConnection.Open, each Open also runs the schema script, creating any
            // missing tables and triggers in the file.
            this.inner.Open();
            using (SqliteCommand command = this.inner.CreateCommand())
            {
                command.CommandText = Schema;
                command.ExecuteNonQuery();
            }
        }

        public override void Close() => this.inner.Close();

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new Transaction(this, this.inner.BeginTransaction(isolationLevel));
        }

        protected override DbCommand CreateDbCommand() => new Command(this, this.inner.CreateCommand());

        /// <summary>
        /// T-SQL as SQLite reads it: statements split by a blank line get a semicolon, TOP (n)
        /// becomes LIMIT n, @@ROWCOUNT becomes changes() and the dbo schema name goes.
        /// </summary>
        private static string ToSqlite(string sql)
        {
            string[] statements = Regex.Split(sql.Replace("[dbo].", "").Replace("@@ROWCOUNT", "changes()"), @"\r?\n[ \t]*\r?\n");
            for (int i = 0; i < statements.Length; i++)
            {
                Match top = Regex.Match(statements[i], @"^\s*SELECT TOP \(([^)]+)\)");
                if (top.Success)
                {
                    statements[i] = "SELECT" + statements[i].Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
                }
            }
            return string.Join(";\n", statements);
        }

        // Gives the stand-in as its connection, as LINQ to SQL checks.
        private class Transaction : DbTransaction
        {
            private readonly SqlServerStandIn connection;

            internal readonly SqliteTransaction Inner;

            public Transaction(SqlServerStandIn connection, SqliteTransaction inner)
            {
                this.connection = connection;
                this.Inner = inner;
            }

            protected override DbConnection DbConnection => this.connection;

            public override IsolationLevel IsolationLevel => throw new NotSupportedException();

            public override void Commit() => this.Inner.Commit();

            public override void Rollback() => this.Inner.Rollback();
        }

        private class Command : DbCommand
        {
            private readonly SqlServerStandIn connection;

            private readonly SqliteCommand inner;

            public Command(SqlServerStandIn connection, SqliteCommand inner)
            {
                this.connection = connection;
                this.inner = inner;
            }

            /// <summary>
            /// The text is kept as given and only rewritten by ToSqlite when a command runs;
            /// SqlCommand sends it to the server unchanged.
            /// </summary>
            public override string CommandText { get; set; }

            public override int CommandTimeout
            {
                get { return this.inner.CommandTimeout; }
                set { this.inner.CommandTimeout = value; }
            }

            public override CommandType CommandType
            {
                get { throw new NotSupportedException(); }
                set { throw new NotSupportedException(); }
            }

            public override bool DesignTimeVisible
            {
                get { throw new NotSupportedException(); }
                set { throw new NotSupportedException(); }
            }

            public override UpdateRowSource UpdatedRowSource
            {
                get { throw new NotSupportedException(); }
                set { throw new NotSupportedException(); }
            }

            protected override DbConnection DbConnection
            {
                get { return this.connection; }
                set { throw new NotSupportedException(); }
            }

            protected override DbParameterCollection DbParameterCollection => this.inner.Parameters;

            protected override DbTransaction DbTransaction
            {
                // Reading the transaction throws here, while SqlCommand returns the one last set.
                get { throw new NotSupportedException(); }
                set { this.inner.Transaction = value == null ? null : ((Transaction)value).Inner; }
            }

            /// <summary>
            /// Cancel, Prepare and ExecuteScalar throw here; SqlCommand tries to stop a running
            /// command, prepares the statement and returns the first column of the first row.
            /// </summary>
            public override void Cancel() => throw new NotSupportedException();

            public override void Prepare() => throw new NotSupportedException();

            public override object ExecuteScalar() => throw new NotSupportedException();

            protected override DbParameter CreateDbParameter() => this.inner.CreateParameter();

            public override int ExecuteNonQuery()
            {
                this.inner.CommandText = ToSqlite(this.CommandText);
                return this.inner.ExecuteNonQuery();
            }

            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
            {
                this.inner.CommandText = ToSqlite(this.CommandText);
                return this.inner.ExecuteReader(behavior);
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    this.inner.Dispose();
                }
                base.Dispose(disposing);
            }
        }
    }
}
