// Stand-in for the FreshMvvm.Maui library: a NavigationPage that is the navigation service of the
// page models pushed into it.
namespace FreshMvvm.Maui
{
    public class FreshNavigationContainer : NavigationPage, IFreshNavigationService
    {
        public FreshNavigationContainer(Page page) : base(page)
        {
            var pageModel = page.BindingContext as FreshBasePageModel
                ?? throw new InvalidCastException("The root page's BindingContext is not a FreshBasePageModel.");
            pageModel.CurrentNavigationService = this;
        }

        public virtual Task PushPage(Page page, FreshBasePageModel model, bool modal = false, bool animate = true)
        {
            // Modal pages are pushed bare here; FreshMvvm's container wraps them in a new
            // NavigationPage first.
            return modal ? Navigation.PushModalAsync(page, animate) : Navigation.PushAsync(page, animate);
        }

        public virtual Task PopPage(bool modal = false, bool animate = true)
        {
            return modal ? Navigation.PopModalAsync(animate) : Navigation.PopAsync(animate);
        }

        public Task PopToRoot(bool animate = true)
        {
            return Navigation.PopToRootAsync(animate);
        }

        public void NotifyChildrenPageWasPopped()
        {
            this.NotifyAllChildrenPopped();
        }

        public Task<FreshBasePageModel> SwitchSelectedRootPageModel<T>() where T : FreshBasePageModel
        {
            throw new NotSupportedException("A FreshNavigationContainer has no selectable root pages.");
        }
    }
}
