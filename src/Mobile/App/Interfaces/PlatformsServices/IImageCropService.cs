/*
 * Crops the file at filePath from view size, rotation, translation and scale, with an optional
 * filePathCrop.
 */
namespace GalroVex.Mobile.App.Interfaces.PlatformsServices;

public interface IImageCropService
{
    Task Crop(double viewWidth, double viewHeight, double rotation, double translationX, double translationY, double scale,
        string filePath, string filePathCrop = "");
}
