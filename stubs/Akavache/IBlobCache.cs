// Stand-in for the Akavache library: a key/value cache whose entries are serialized objects; every
// call returns an observable that emits once and completes (or fails).
using System.Reactive;

namespace Akavache
{
    public interface IBlobCache
    {
        /// <summary>
        /// Stores the serialized value under the key, replacing any earlier one.
        /// </summary>
        IObservable<Unit> Insert(string key, string json, DateTimeOffset? absoluteExpiration = null);

        /// <summary>
        /// The serialized value; fails with KeyNotFoundException when the key is absent or expired.
        /// </summary>
        IObservable<string> Get(string key);

        /// <summary>
        /// Removes the key; nothing happens if it is absent.
        /// </summary>
        IObservable<Unit> Invalidate(string key);
    }
}
