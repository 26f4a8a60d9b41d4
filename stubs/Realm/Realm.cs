// Stand-in for Realms.Realm of the Realm .NET database (package "Realm"), which is not served here.
// An instance opened on a RealmConfiguration reads and changes the data kept for that configuration's path (a JSON
// file, see RealmStore). Changes are made inside WriteAsync, which is all-or-nothing: if the action throws, every
// addition, removal and change made in it is undone and the file is left as it was.
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Realms
{
    public class Realm : IDisposable
    {
        private readonly RealmStore _store;
        private bool _isClosed;

        private Realm(RealmConfiguration config)
        {
            Config = config;
            _store = RealmStore.Open(config.DatabasePath);
        }

        public RealmConfiguration Config { get; }

        public bool IsClosed => _isClosed;

        /// <summary>True while this instance has a write transaction open.</summary>
        public bool IsInTransaction => _store.Writer == this;

        public static Realm GetInstance(RealmConfiguration? config = null)
            => new(config ?? RealmConfiguration.DefaultConfiguration);

        public static Realm GetInstance(string databasePath)
            => GetInstance(new RealmConfiguration(databasePath));

        /// <summary>The objects of class T held now.</summary>
        public IQueryable<T> All<T>() where T : RealmObject
        {
            ThrowIfClosed();
            return _store.Snapshot<T>().AsQueryable();
        }

        /// <summary>The object of class T whose primary key is <paramref name="primaryKey"/>, or null.</summary>
        public T? Find<T>(string? primaryKey) where T : RealmObject
        {
            ThrowIfClosed();
            return _store.FindByPrimaryKey<T>(primaryKey);
        }

        /// <summary>The object of class T whose primary key is <paramref name="primaryKey"/>, or null.</summary>
        public T? Find<T>(long? primaryKey) where T : RealmObject
        {
            ThrowIfClosed();
            return _store.FindByPrimaryKey<T>(primaryKey);
        }

        /// <summary>
        /// Takes an object into the Realm. With <paramref name="update"/> it replaces the object stored under the same
        /// primary key; without, an existing key throws.
        /// </summary>
        public T Add<T>(T obj, bool update = false) where T : RealmObject
        {
            ThrowIfNotInTransaction();
            return _store.Add(obj ?? throw new ArgumentNullException(nameof(obj)), update);
        }

        public void Remove(RealmObject obj)
        {
            ThrowIfNotInTransaction();
            _store.Remove(obj ?? throw new ArgumentNullException(nameof(obj)));
        }

        public void RemoveAll<T>() where T : RealmObject
        {
            ThrowIfNotInTransaction();
            _store.RemoveAll(typeof(T));
        }

        /// <summary>
        /// Runs <paramref name="action"/> in a write transaction, after any other transaction on the same path has
        /// ended. Its changes are kept only if it returns; if it throws, they are all undone and the exception rethrown.
        /// </summary>
        public async Task WriteAsync(Action action, CancellationToken cancellationToken = default)
        {
            ThrowIfClosed();
            if (IsInTransaction)
            {
                throw new InvalidOperationException("This Realm already has a write transaction open.");
            }
            await _store.WriteLock.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                _store.BeginWrite(this);
                var committed = false;
                try
                {
                    action();
                    committed = true;
                }
                finally
                {
                    _store.EndWrite(committed);
                }
            }
            finally
            {
                _store.WriteLock.Release();
            }
        }

        public void Dispose()
        {
            _isClosed = true;
            GC.SuppressFinalize(this);
        }

        private void ThrowIfClosed()
        {
            if (_isClosed)
            {
                throw new ObjectDisposedException(nameof(Realm), "This Realm has been closed.");
            }
        }

        private void ThrowIfNotInTransaction()
        {
            ThrowIfClosed();
            if (!IsInTransaction)
            {
                throw new InvalidOperationException("Objects can only be added or removed inside a write transaction.");
            }
        }
    }
}
