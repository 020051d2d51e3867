// Stand-in for the Akavache library: the object calls on a cache; values are stored as JSON, so
// every read returns a fresh copy.
using System.Reactive;
using System.Reactive.Linq;
using Newtonsoft.Json;

namespace Akavache
{
    public static class JsonSerializationMixin
    {
        // Strings are kept as written (no date guessing); typed DateTime members still parse.
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            DateParseHandling = DateParseHandling.None
        };

        public static IObservable<Unit> InsertObject<T>(this IBlobCache cache, string key, T value, DateTimeOffset? absoluteExpiration = null)
        {
            return cache.Insert(key, JsonConvert.SerializeObject(value, Settings), absoluteExpiration);
        }

        public static IObservable<Unit> InsertObject<T>(this IBlobCache cache, string key, T value, TimeSpan expiration)
        {
            return cache.InsertObject(key, value, DateTimeOffset.Now + expiration);
        }

        /// <summary>
        /// Fails with KeyNotFoundException for a key never written (or expired).
        /// </summary>
        public static IObservable<T> GetObject<T>(this IBlobCache cache, string key)
        {
            return cache.Get(key).Select(json => JsonConvert.DeserializeObject<T>(json, Settings));
        }

        /// <summary>
        /// The stored value; if there is none, fetchFunc's result, which is stored first.
        /// </summary>
        public static IObservable<T> GetOrCreateObject<T>(this IBlobCache cache, string key, Func<T> fetchFunc, DateTimeOffset? absoluteExpiration = null)
        {
            return cache.GetObject<T>(key).Catch<T, KeyNotFoundException>(_ =>
            {
                var value = fetchFunc();
                return cache.InsertObject(key, value, absoluteExpiration).Select(_ => value);
            });
        }
    }
}
