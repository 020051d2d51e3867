/*
 * Takes arrays of image paths; Compress returns strings, Portrait returns bools.
 */
namespace GalroVex.Mobile.App.Interfaces.PlatformsServices;

public interface ICompressImagesService
{
    Task<List<string>> Compress(string[] paths);
    Task<List<bool>> Portrait(string[] paths);
}
