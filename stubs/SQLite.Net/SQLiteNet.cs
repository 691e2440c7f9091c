// Stand-in for SQLite.Net-PCL, which is not served: the names that the project's files call,
// handing the work on to sqlite-net-pcl. The storables use sqlite-net's own attributes
// (aliased in TorvaDor/TorvaDor.csproj), so SQLite.Net.Attributes is only a namespace here.
using System;

// A namespace reaches another assembly only with a type in it.
namespace SQLite.Net.Attributes { internal static class Imported { } }

namespace SQLite.Net.Interop
{
    public interface ISQLitePlatform { }
}

namespace SQLite.Net.Platform.XamarinAndroid
{
    public class SQLitePlatformAndroid : SQLite.Net.Interop.ISQLitePlatform { }
}

namespace SQLite.Net
{
    public class SQLiteConnectionString : global::SQLite.SQLiteConnectionString
    {
        public SQLiteConnectionString(string databasePath, bool storeDateTimeAsTicks, object serializer = null, object resolver = null)
            : base(databasePath, storeDateTimeAsTicks)
        {
        }
    }

    public class SQLiteConnectionWithLock : global::SQLite.SQLiteConnectionWithLock
    {
        public SQLiteConnectionWithLock(Interop.ISQLitePlatform sqlitePlatform, SQLiteConnectionString connectionString)
            : base(connectionString)
        {
            ConnectionString = connectionString;
        }

        public SQLiteConnectionString ConnectionString { get; }
    }
}

namespace SQLite.Net.Async
{
    public class SQLiteAsyncConnection : global::SQLite.SQLiteAsyncConnection
    {
        public SQLiteAsyncConnection(Func<SQLiteConnectionWithLock> connectionFactory)
            : base(connectionFactory().ConnectionString)
        {
        }
    }
}
