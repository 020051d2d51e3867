// Stand-in for the FreshMvvm.Maui library: page helpers used by navigation containers.
namespace FreshMvvm.Maui
{
    public static class PageExtensions
    {
        public static FreshBasePageModel GetModel(this Page page)
        {
            return page.BindingContext as FreshBasePageModel;
        }

        /// <summary>
        /// Tells every page model on the navigation page's stacks that its page was popped.
        /// </summary>
        public static void NotifyAllChildrenPopped(this NavigationPage navigationPage)
        {
            foreach (var page in navigationPage.Navigation.ModalStack.Concat(navigationPage.Navigation.NavigationStack).ToList())
            {
                page?.GetModel()?.RaisePageWasPopped();
            }
        }
    }
}
