// Stand-in for the FreshMvvm.Maui library: what a navigation container does for the page models
// in it.
namespace FreshMvvm.Maui
{
    public interface IFreshNavigationService
    {
        Task PushPage(Page page, FreshBasePageModel model, bool modal = false, bool animate = true);

        Task PopPage(bool modal = false, bool animate = true);

        Task PopToRoot(bool animate = true);

        void NotifyChildrenPageWasPopped();

        Task<FreshBasePageModel> SwitchSelectedRootPageModel<T>() where T : FreshBasePageModel;
    }
}
