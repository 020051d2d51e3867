// Stand-in for the Acr.UserDialogs library: the option enums the app passes.
namespace Acr.UserDialogs
{
    public enum MaskType
    {
        Black
    }

    public enum ToastPosition
    {
        Top,
        Bottom
    }

    public enum iOSPickerStyle
    {
        Compact
    }
}
