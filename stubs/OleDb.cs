// Stand-in for System.Data.OleDb on machines without Jet, compiled into the program only where
// $(OS) is not Windows_NT: the .mdb file named by Data Source is an SQLite file here, and all work
// is handed on to Mono.Data.Sqlite. It has only the members that Form1 calls.
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection sqlite;

        // SQLite keeps the file open while a command or reader lives; Jet's Close releases it.
        internal readonly List<IDisposable> opened = new List<IDisposable>();

        public OleDbConnection(string connectionString)
        {
            // Jet fails on a missing file; SQLite would create an empty one.
            sqlite = new SqliteConnection(connectionString + ";FailIfMissing=True");
        }

        public void Open()
        {
            sqlite.Open();
        }

        public void Close()
        {
            opened.ForEach(statement => statement.Dispose());
            opened.Clear();
            sqlite.Close();
        }

        public void Dispose()
        {
            Close();
        }
    }

    internal class OleDbCommand
    {
        private readonly SqliteCommand sqlite;
        private readonly OleDbConnection connection;

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            sqlite = new SqliteCommand(commandText, connection.sqlite);
            this.connection = connection;
            connection.opened.Add(sqlite);
        }

        /// <summary>
        /// Parameters bind to the ? marks in the order they are added, as with Jet.
        /// </summary>
        public SqliteParameterCollection Parameters
        {
            get { return sqlite.Parameters; }
        }

        public SqliteDataReader ExecuteReader()
        {
            SqliteDataReader reader = sqlite.ExecuteReader();
            connection.opened.Add(reader);
            return reader;
        }

        /// <summary>
        /// Jet gives COUNT as a 32-bit integer where SQLite gives a 64-bit one.
        /// </summary>
        public object ExecuteScalar()
        {
            object value = sqlite.ExecuteScalar();
            return value is long ? (object)Convert.ToInt32(value) : value;
        }
    }
}
