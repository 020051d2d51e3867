// Stand-in for the FreshMvvm.Maui library: the navigation calls a page model makes through
// CoreMethods.
namespace FreshMvvm.Maui
{
    public interface IPageModelCoreMethods
    {
        Task PushPageModel<T>(object data, bool modal = false, bool animate = true) where T : FreshBasePageModel;

        Task PushPageModel<T>(bool animate = true) where T : FreshBasePageModel;

        Task PopPageModel(bool modal = false, bool animate = true);

        Task PopPageModel(object data, bool modal = false, bool animate = true);

        Task PopToRoot(bool animate = true);

        Task<FreshBasePageModel> SwitchSelectedRootPageModel<T>() where T : FreshBasePageModel;
    }
}
