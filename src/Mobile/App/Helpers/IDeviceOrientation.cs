/*
 * Contract with one method, GetOrientation, which takes nothing and returns nothing.
 */
namespace GalroVex.Mobile.App.Helpers
{
    public interface IDeviceOrientation
    {
        void GetOrientation();
    }
}
