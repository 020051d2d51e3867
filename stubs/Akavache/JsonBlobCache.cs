// Stand-in for the Akavache library: a cache of JSON texts in memory, written through to one file
// when a path is given. Each operation is done at the call, and it completes asynchronously on the
// task pool, as a persistent cache does, not inline on the caller's thread.
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Newtonsoft.Json;

namespace Akavache
{
    internal sealed class JsonBlobCache : IBlobCache
    {
        private sealed class Entry
        {
            public string Json { get; set; }

            public DateTimeOffset? Expires { get; set; }
        }

        private readonly object _gate = new object();
        private readonly string _file;
        private readonly Dictionary<string, Entry> _entries;

        public JsonBlobCache(string file)
        {
            _file = file;
            _entries = file != null && File.Exists(file)
                ? JsonConvert.DeserializeObject<Dictionary<string, Entry>>(File.ReadAllText(file)) ?? new Dictionary<string, Entry>()
                : new Dictionary<string, Entry>();
        }

        public IObservable<Unit> Insert(string key, string json, DateTimeOffset? absoluteExpiration = null)
        {
            lock (_gate)
            {
                _entries[key] = new Entry { Json = json, Expires = absoluteExpiration };
                Save();
            }
            return Observable.Return(Unit.Default, TaskPoolScheduler.Default);
        }

        public IObservable<string> Get(string key)
        {
            lock (_gate)
            {
                if (_entries.TryGetValue(key, out var entry))
                {
                    if (entry.Expires == null || entry.Expires > DateTimeOffset.Now)
                    {
                        return Observable.Return(entry.Json, TaskPoolScheduler.Default);
                    }
                    _entries.Remove(key);
                    Save();
                }
            }
            return Observable.Throw<string>(new KeyNotFoundException($"The given key '{key}' was not present in the cache."), TaskPoolScheduler.Default);
        }

        public IObservable<Unit> Invalidate(string key)
        {
            lock (_gate)
            {
                if (_entries.Remove(key))
                {
                    Save();
                }
            }
            return Observable.Return(Unit.Default, TaskPoolScheduler.Default);
        }

        /// <summary>
        /// Unlike Akavache, whose persistent caches keep entries in a SQLite database, this stub
        /// rewrites the whole dictionary as one JSON file on every change, first to a .tmp file
        /// that then replaces the old one.
        /// </summary>
        private void Save()
        {
            if (_file == null)
            {
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_file)));
            var temp = _file + ".tmp";
            File.WriteAllText(temp, JsonConvert.SerializeObject(_entries));
            File.Move(temp, _file, true);
        }
    }
}
