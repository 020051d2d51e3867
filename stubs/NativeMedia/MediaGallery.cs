// Stand-in for the NativeMedia library: MediaGallery.SaveAsync copies the media into a gallery
// folder (GalleryFolder, by default "NativeMediaGallery" under the temp folder), never overwriting
// an earlier file of the same name.
namespace NativeMedia;

public enum MediaFileType
{
    Image,
}

public static class MediaGallery
{
    private static readonly object Gate = new object();

    public static string GalleryFolder { get; set; } = Path.Combine(Path.GetTempPath(), "NativeMediaGallery");

    public static async Task<bool> SaveAsync(MediaFileType type, Stream sourceStream, string fileNameWithExtension)
    {
        ArgumentNullException.ThrowIfNull(sourceStream);
        if (string.IsNullOrWhiteSpace(fileNameWithExtension))
        {
            throw new ArgumentException("A file name is required.", nameof(fileNameWithExtension));
        }

        var name = Path.GetFileNameWithoutExtension(fileNameWithExtension);
        var extension = Path.GetExtension(fileNameWithExtension);
        FileStream target;
        lock (Gate)
        {
            Directory.CreateDirectory(GalleryFolder);
            var path = Path.Combine(GalleryFolder, fileNameWithExtension);
            for (var i = 1; File.Exists(path); i++)
            {
                path = Path.Combine(GalleryFolder, $"{name}_{i}{extension}");
            }

            target = new FileStream(path, FileMode.CreateNew, FileAccess.Write);
        }

        await using (target)
        {
            await sourceStream.CopyToAsync(target);
        }

        return true;
    }
}
