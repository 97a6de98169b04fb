// Stand-in for Mono.Data.Sqlite's connection: hands on to Microsoft.Data.Sqlite, turning Mono's
// "URI=file:PATH" into "Data Source=PATH" with pooling off, so every Open reaches the file as it is now;
// a disposed connection does not open again.
using System;
using System.Data;

namespace Mono.Data.Sqlite
{
    public class SqliteConnection : IDisposable
    {
        readonly Microsoft.Data.Sqlite.SqliteConnection inner;
        bool disposed;

        public SqliteConnection(string connectionString)
        {
            string path = connectionString.StartsWith("URI=file:") ? connectionString.Substring("URI=file:".Length) : connectionString;
            inner = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + path + ";Pooling=False");
        }

        public ConnectionState State => inner.State;
        public void Open()
        {
            if (disposed) throw new ObjectDisposedException(nameof(SqliteConnection));
            inner.Open();
        }
        public void Close() => inner.Close();
        public IDbCommand CreateCommand() => inner.CreateCommand();
        public void Dispose()
        {
            inner.Close();
            disposed = true;
        }
    }
}
