/*
 * Two page orientations; Horizontal is 0 and so the default value.
 */
namespace GalroVex.Mobile.App.Helpers
{
    public enum PageOrientation
    {
        Horizontal,
        Vertical
    }
}
