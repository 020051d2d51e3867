namespace GalroVex.Mobile.App
{
    public class Resource : global::_Microsoft.Android.Resource.Designer.ResourceConstant { }
}
