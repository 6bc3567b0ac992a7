// Stands in for SQL Server, which can't be had here: a provider whose connections hand every
// command to SQLite through Mono.Data.Sqlite, turning T-SQL's "SELECT TOP n ..." into "SELECT ... LIMIT n".
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServer
{
    public class Factory : DbProviderFactory
    {
        public static readonly Factory Instance = new Factory();

        /// <summary>
        /// Only connections are made here; the other Create methods keep DbProviderFactory's
        /// defaults, while SqlClientFactory makes commands, parameters and the rest itself.
        /// </summary>
        public override DbConnection CreateConnection() => new Connection();
    }

    public class Connection : DbConnection
    {
        readonly SqliteConnection inner = new SqliteConnection();

        public override string ConnectionString { get => inner.ConnectionString; set => inner.ConnectionString = value; }
        public override string Database => inner.Database;
        public override string DataSource => inner.DataSource;
        public override string ServerVersion => inner.ServerVersion;
        public override ConnectionState State => inner.State;
        public override void ChangeDatabase(string databaseName) => inner.ChangeDatabase(databaseName);
        public override void Open() => inner.Open();
        public override void Close() => inner.Close();
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => inner.BeginTransaction(isolationLevel);
        protected override DbCommand CreateDbCommand() => new Command(inner.CreateCommand());
        protected override void Dispose(bool disposing) => inner.Dispose();
    }

    public class Command : DbCommand
    {
        readonly SqliteCommand inner;

        public Command(SqliteCommand inner) => this.inner = inner;

        public override string CommandText
        {
            get => inner.CommandText;
            // SQL Server would run the text as given, but here "SELECT TOP 5 Name FROM T" becomes
            // "SELECT Name FROM T LIMIT 5", and TOP (5) or TOP inside a subquery passes unchanged.
            set => inner.CommandText = Regex.Replace(value, @"^\s*SELECT\s+TOP\s+(\d+)\s+(.*)$", "SELECT $2 LIMIT $1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
        public override int CommandTimeout { get => inner.CommandTimeout; set => inner.CommandTimeout = value; }
        public override CommandType CommandType { get => inner.CommandType; set => inner.CommandType = value; }
        public override bool DesignTimeVisible { get => inner.DesignTimeVisible; set => inner.DesignTimeVisible = value; }
        public override UpdateRowSource UpdatedRowSource { get => inner.UpdatedRowSource; set => inner.UpdatedRowSource = value; }
        protected override DbConnection DbConnection { get => inner.Connection; set => inner.Connection = (SqliteConnection)value; }
        protected override DbParameterCollection DbParameterCollection => inner.Parameters;
        protected override DbTransaction DbTransaction { get => inner.Transaction; set => inner.Transaction = (SqliteTransaction)value; }
        public override void Cancel() => inner.Cancel();
        public override void Prepare() => inner.Prepare();
        protected override DbParameter CreateDbParameter() => inner.CreateParameter();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => inner.ExecuteReader(behavior);
        public override int ExecuteNonQuery() => inner.ExecuteNonQuery();
        public override object ExecuteScalar() => inner.ExecuteScalar();
        protected override void Dispose(bool disposing) => inner.Dispose();
    }
}
