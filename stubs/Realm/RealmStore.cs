// Part of the stand-in for the Realm .NET database (package "Realm"), which is not served here.
// One store per database path, shared by every Realm instance opened on that path. It keeps the objects of each class
// in memory, reads them from the path's JSON file when a class is first asked for, writes the file when a write
// transaction commits, and puts everything back as it was when a transaction fails.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Realms
{
    internal sealed class RealmStore
    {
        private static readonly ConcurrentDictionary<string, RealmStore> Stores = new(StringComparer.Ordinal);

        private static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ObjectCreationHandling = ObjectCreationHandling.Auto,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        });

        private readonly object _sync = new();
        private readonly string _path;
        private readonly JObject _unread;
        private readonly Dictionary<string, List<RealmObject>> _tables = new(StringComparer.Ordinal);
        private TransactionSnapshot? _snapshot;

        private RealmStore(string path)
        {
            _path = path;
            _unread = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
        }

        /// <summary>Serializes write transactions on this path.</summary>
        public SemaphoreSlim WriteLock { get; } = new(1, 1);

        /// <summary>The Realm instance whose write transaction is open, if any.</summary>
        public Realm? Writer { get; private set; }

        public static RealmStore Open(string path)
            => Stores.GetOrAdd(path, p => new RealmStore(p));

        /// <summary>A copy of the objects of class T held now, so the caller may remove objects while walking it.</summary>
        public List<T> Snapshot<T>() where T : RealmObject
        {
            lock (_sync)
            {
                return Table(typeof(T)).Cast<T>().ToList();
            }
        }

        public T? FindByPrimaryKey<T>(object? key) where T : RealmObject
        {
            var primaryKey = PrimaryKeyOf(typeof(T))
                ?? throw new InvalidOperationException($"{typeof(T).Name} does not have a primary key.");
            lock (_sync)
            {
                return Table(typeof(T)).Cast<T>().FirstOrDefault(o => KeysEqual(primaryKey.GetValue(o), key));
            }
        }

        public T Add<T>(T obj, bool update) where T : RealmObject
        {
            lock (_sync)
            {
                var table = Table(obj.GetType());
                if (obj.Store == this && table.Contains(obj))
                {
                    return obj;
                }
                var primaryKey = PrimaryKeyOf(obj.GetType());
                if (primaryKey != null)
                {
                    var key = primaryKey.GetValue(obj);
                    var index = table.FindIndex(o => KeysEqual(primaryKey.GetValue(o), key));
                    if (index >= 0)
                    {
                        if (!update)
                        {
                            throw new InvalidOperationException(
                                $"An object of class {obj.GetType().Name} with the primary key '{key}' already exists.");
                        }
                        // The added object takes the place of the one stored under its key.
                        var replaced = table[index];
                        replaced.Unmanage();
                        obj.Manage(this);
                        table[index] = obj;
                        return obj;
                    }
                }
                obj.Manage(this);
                table.Add(obj);
                return obj;
            }
        }

        public void Remove(RealmObject obj)
        {
            lock (_sync)
            {
                if (obj.Store != this || !Table(obj.GetType()).Remove(obj))
                {
                    throw new InvalidOperationException("The object is not managed by this Realm.");
                }
                obj.Unmanage();
            }
        }

        public void RemoveAll(Type type)
        {
            lock (_sync)
            {
                var table = Table(type);
                foreach (var obj in table)
                {
                    obj.Unmanage();
                }
                table.Clear();
            }
        }

        /// <summary>Opens a write transaction for a Realm; the caller holds WriteLock.</summary>
        public void BeginWrite(Realm writer)
        {
            lock (_sync)
            {
                // Keep each table's members and each object's values, to put back on rollback.
                _snapshot = new TransactionSnapshot(
                    _tables.ToDictionary(t => t.Key, t => t.Value.ToList()),
                    _tables.Values.SelectMany(t => t).Distinct().ToDictionary(o => o, o => JObject.FromObject(o, Serializer)));
                Writer = writer;
            }
        }

        /// <summary>Ends the write transaction: keeps its changes in the file, or undoes all of them.</summary>
        public void EndWrite(bool commit)
        {
            lock (_sync)
            {
                try
                {
                    if (commit)
                    {
                        Save();
                    }
                    else if (_snapshot != null)
                    {
                        Rollback(_snapshot);
                    }
                }
                finally
                {
                    _snapshot = null;
                    Writer = null;
                }
            }
        }

        private void Rollback(TransactionSnapshot snapshot)
        {
            foreach (var (name, table) in _tables)
            {
                var before = snapshot.Tables.TryGetValue(name, out var kept) ? kept : new List<RealmObject>();
                foreach (var added in table.Except(before).ToList())
                {
                    added.Unmanage();
                }
                table.Clear();
                table.AddRange(before);
            }
            foreach (var (obj, values) in snapshot.Values)
            {
                foreach (var property in RealmObject.PersistedProperties(obj.GetType()))
                {
                    if (!property.CanWrite && property.GetValue(obj) is IList list)
                    {
                        list.Clear();
                    }
                }
                using (var reader = values.CreateReader())
                {
                    Serializer.Populate(reader, obj);
                }
                obj.Manage(this);
            }
        }

        private void Save()
        {
            var data = (JObject)_unread.DeepClone();
            foreach (var (name, table) in _tables)
            {
                data[name] = new JArray(table.Select(o => JObject.FromObject(o, Serializer)));
            }
            var directory = Path.GetDirectoryName(_path);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            var temp = _path + ".tmp";
            File.WriteAllText(temp, data.ToString(Formatting.None));
            File.Move(temp, _path, overwrite: true);
        }

        private List<RealmObject> Table(Type type)
        {
            var name = type.GetCustomAttribute<MapToAttribute>()?.Mapping ?? type.Name;
            if (_tables.TryGetValue(name, out var table))
            {
                return table;
            }
            table = new List<RealmObject>();
            if (_unread[name] is JArray stored)
            {
                // The class is read from the file the first time it is asked for, as its own type.
                foreach (var item in stored.OfType<JObject>())
                {
                    var obj = (RealmObject)item.ToObject(type, Serializer)!;
                    obj.Manage(this);
                    table.Add(obj);
                }
                _unread.Remove(name);
            }
            _tables[name] = table;
            if (_snapshot != null)
            {
                // Read during a write transaction: a rollback puts it back as read.
                _snapshot.Tables[name] = table.ToList();
                foreach (var obj in table)
                {
                    _snapshot.Values[obj] = JObject.FromObject(obj, Serializer);
                }
            }
            return table;
        }

        private static PropertyInfo? PrimaryKeyOf(Type type)
            => RealmObject.PersistedProperties(type).FirstOrDefault(p => p.GetCustomAttribute<PrimaryKeyAttribute>() != null);

        private static bool KeysEqual(object? stored, object? key)
            => stored is null || key is null
                ? stored is null && key is null
                : stored is string || key is string
                    ? Equals(stored, key)
                    : Convert.ToInt64(stored) == Convert.ToInt64(key);

        private sealed record TransactionSnapshot(
            Dictionary<string, List<RealmObject>> Tables,
            Dictionary<RealmObject, JObject> Values);
    }
}
