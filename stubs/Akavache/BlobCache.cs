// Stand-in for the Akavache library: the application's caches and their start.
namespace Akavache
{
    public static class BlobCache
    {
        private static IBlobCache _userAccount;

        public static string ApplicationName { get; set; }

        /// <summary>
        /// Folder in which the caches keep their files so that they survive a restart (set by the
        /// host to its data folder). Null keeps them in memory only.
        /// </summary>
        public static string StorageFolder { get; set; }

        /// <summary>
        /// The per-user persistent cache.
        /// </summary>
        public static IBlobCache UserAccount
        {
            get => _userAccount ??= Open("UserAccount");
            set => _userAccount = value;
        }

        /// <summary>
        /// Opens the caches afresh: from their files under StorageFolder, else empty.
        /// </summary>
        internal static void Reset()
        {
            _userAccount = Open("UserAccount");
        }

        private static IBlobCache Open(string name)
        {
            return new JsonBlobCache(StorageFolder == null ? null : Path.Combine(StorageFolder, name + ".json"));
        }
    }

    public static class Registrations
    {
        public static void Start(string applicationName)
        {
            BlobCache.ApplicationName = applicationName;
            BlobCache.Reset();
        }
    }
}
