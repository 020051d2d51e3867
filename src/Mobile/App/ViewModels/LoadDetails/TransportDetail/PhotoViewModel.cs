/*
 * Holds the name, content type, file path and size of one photo as plain settable values, all
 * filled once by the constructor, with no change notifications.
 */
using NativeMedia;

namespace GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;

public class PhotoViewModel
{
    public string Name { get; set; }
    public string ContentType { get; set; }
    public string Path { get; set; }
    public int Size { get; set; }

    public PhotoViewModel(string name, string contentType, string path, int size)
    {
        Name = name;
        ContentType = contentType;
        Path = path;
        Size = size;
    }
}
