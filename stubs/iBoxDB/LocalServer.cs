// Stand-in for iBoxDB.LocalServer, the embedded database the song list is kept in, handing its
// storage on to LiteDB. Rows keep every public field; each table is keyed on one field. Every
// committed change of a database with a recycler is handed to it as a BoxData.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using iBoxDB.LocalServer.Replication;
using LiteDB;

namespace iBoxDB.LocalServer
{
    public class DB
    {
        private static string root = ".";
        private readonly Database database;

        public static void Root(string path)
        {
            root = path;
        }

        public DB(long id)
        {
            Directory.CreateDirectory(root);
            database = new Database(Path.Combine(root, "db" + id + ".litedb"));
        }

        public void SetBoxRecycler(IBoxRecycler recycler)
        {
            database.recycler = recycler;
        }

        public DatabaseConfig GetConfig()
        {
            return new DatabaseConfig(database);
        }

        public AutoBox Open()
        {
            database.Open();
            return new AutoBox(database);
        }
    }

    public class DatabaseConfig
    {
        private readonly Database database;

        internal DatabaseConfig(Database database)
        {
            this.database = database;
        }

        public DatabaseConfig EnsureTable<T>(string tableName, string keyField)
        {
            database.keys[tableName] = keyField;
            return this;
        }
    }

    public interface IDatabase : IDisposable
    {
    }

    internal class Database : IDatabase
    {
        internal static readonly BsonMapper mapper = new BsonMapper { IncludeFields = true, TrimWhitespace = false, EmptyStringToNull = false };
        private readonly string file;
        internal readonly Dictionary<string, string> keys = new Dictionary<string, string>();
        internal IBoxRecycler recycler;
        internal LiteDatabase lite;

        internal Database(string file)
        {
            this.file = file;
        }

        internal void Open()
        {
            lite = new LiteDatabase("Filename=" + file);
        }

        public void Dispose()
        {
            lite?.Dispose();
            lite = null;
        }

        internal BsonDocument ToRow(string table, object obj)
        {
            BsonDocument doc = mapper.ToDocument(obj.GetType(), obj);
            doc["_id"] = doc[keys[table]];
            return doc;
        }

        internal static T FromRow<T>(BsonDocument doc)
        {
            return doc == null ? default(T) : mapper.ToObject<T>(doc);
        }

        /// <summary>Applies one commit's changes in a transaction and hands them to the recycler.</summary>
        internal bool Commit(BsonArray changes)
        {
            if (changes.Count == 0) return true;
            lite.BeginTrans();
            try
            {
                foreach (BsonDocument change in changes)
                {
                    ILiteCollection<BsonDocument> table = lite.GetCollection(change["table"].AsString);
                    switch (change["op"].AsString)
                    {
                        case "insert":
                            table.Insert(change["row"].AsDocument);
                            break;
                        case "update":
                            if (!table.Update(change["row"].AsDocument)) throw new InvalidOperationException("no row to update");
                            break;
                        case "delete":
                            table.Delete(change["key"]);
                            break;
                    }
                }
                lite.Commit();
            }
            catch (Exception)
            {
                lite.Rollback();
                return false;
            }
            recycler?.OnReceived(new Socket(), new BoxData(BsonSerializer.Serialize(new BsonDocument { ["changes"] = changes })), true);
            return true;
        }

        /// <summary>Applies changes shipped from a master, in order: rows put, rows deleted.</summary>
        internal void Replicate(BsonArray changes)
        {
            foreach (BsonDocument change in changes)
            {
                ILiteCollection<BsonDocument> table = lite.GetCollection(change["table"].AsString);
                if (change["op"].AsString == "delete") table.Delete(change["key"]);
                else table.Upsert(change["row"].AsDocument);
            }
        }

        /// <summary>Ids never given before in this database, kept across opens.</summary>
        internal long NewId()
        {
            ILiteCollection<BsonDocument> ids = lite.GetCollection("__ids");
            BsonDocument last = ids.FindById("id") ?? new BsonDocument { ["_id"] = "id", ["value"] = 0L };
            last["value"] = last["value"].AsInt64 + 1;
            ids.Upsert(last);
            return last["value"].AsInt64;
        }

        internal static BsonDocument Change(string op, string table, BsonValue key, BsonDocument row)
        {
            var change = new BsonDocument { ["op"] = op, ["table"] = table, ["key"] = key };
            if (row != null) change["row"] = row;
            return change;
        }
    }

    public class AutoBox
    {
        private readonly Database database;

        internal AutoBox(Database database)
        {
            this.database = database;
        }

        public IBox Cube()
        {
            return new Box(database);
        }

        public IDatabase GetDatabase()
        {
            return database;
        }

        public T SelectKey<T>(string tableName, object key)
        {
            return Database.FromRow<T>(database.lite.GetCollection(tableName).FindById(new BsonValue(key)));
        }

        public bool Update(string tableName, object obj)
        {
            BsonDocument row = database.ToRow(tableName, obj);
            return database.Commit(new BsonArray { Database.Change("update", tableName, row["_id"], row) });
        }

        public bool Delete(string tableName, object key)
        {
            if (database.lite.GetCollection(tableName).FindById(new BsonValue(key)) == null) return false;
            return database.Commit(new BsonArray { Database.Change("delete", tableName, new BsonValue(key), null) });
        }
    }

    public interface IBox : IDisposable
    {
        long NewId();
        Table this[string tableName] { get; }
        CommitResult Commit();
        IEnumerable<T> Select<T>(string ql, params object[] args);
    }

    public class Table
    {
        private readonly Box box;
        private readonly string name;

        internal Table(Box box, string name)
        {
            this.box = box;
            this.name = name;
        }

        public bool Insert(object obj)
        {
            BsonDocument row = box.database.ToRow(name, obj);
            box.changes.Add(Database.Change("insert", name, row["_id"], row));
            return true;
        }
    }

    public class CommitResult
    {
        private readonly bool ok;

        internal CommitResult(bool ok)
        {
            this.ok = ok;
        }

        public void Assert()
        {
            if (!ok) throw new InvalidOperationException("commit failed");
        }
    }

    internal class Box : IBox
    {
        private static readonly Regex query = new Regex(@"^\s*from\s+(\w+)(?:\s+where\s+(\w+)\s*=\s*\?)?(?:\s+order\s+by\s+(\w+)\s+asc)?\s*$", RegexOptions.IgnoreCase);
        internal readonly Database database;
        internal readonly BsonArray changes = new BsonArray();

        internal Box(Database database)
        {
            this.database = database;
        }

        public long NewId()
        {
            return database.NewId();
        }

        public Table this[string tableName]
        {
            get { return new Table(this, tableName); }
        }

        public CommitResult Commit()
        {
            bool ok = database.Commit(changes);
            changes.Clear();
            return new CommitResult(ok);
        }

        /// <summary>"from T [where f=?] [order by k asc]"; the ? takes the first argument as a parameter.</summary>
        public IEnumerable<T> Select<T>(string ql, params object[] args)
        {
            // Only the query form above is parsed and only args[0] is read; any other query text
            // throws ArgumentException in this stub, whereas iBoxDB's own query language accepts
            // further conditions and operators.
            Match m = query.Match(ql);
            if (!m.Success) throw new ArgumentException("query not understood: " + ql);
            ILiteCollection<BsonDocument> table = database.lite.GetCollection(m.Groups[1].Value);
            IEnumerable<BsonDocument> rows = m.Groups[2].Success
                ? table.Find(Query.EQ(m.Groups[2].Value, new BsonValue(args[0])))
                : table.FindAll();
            if (m.Groups[3].Success) rows = rows.OrderBy(r => r[m.Groups[3].Value]);
            return rows.Select(Database.FromRow<T>).ToList();
        }

        public void Dispose()
        {
        }
    }
}
