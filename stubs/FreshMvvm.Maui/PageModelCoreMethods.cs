// Stand-in for the FreshMvvm.Maui library: CoreMethods of one page model; pushes resolve the next
// page model and its page, pops hand data back, all through the page model's navigation service.
namespace FreshMvvm.Maui
{
    internal sealed class PageModelCoreMethods : IPageModelCoreMethods
    {
        private readonly FreshBasePageModel _pageModel;

        public PageModelCoreMethods(FreshBasePageModel pageModel)
        {
            _pageModel = pageModel;
        }

        public Task PushPageModel<T>(bool animate = true) where T : FreshBasePageModel
        {
            return PushPageModel<T>(null, false, animate);
        }

        public Task PushPageModel<T>(object data, bool modal = false, bool animate = true) where T : FreshBasePageModel
        {
            // The new page model's Init runs inside the resolver, before it gets the navigation service.
            var page = FreshPageModelResolver.ResolvePageModel<T>(data);
            var pageModel = page.GetModel();
            pageModel.PreviousPageModel = _pageModel;
            pageModel.CurrentNavigationService = _pageModel.CurrentNavigationService;
            return Navigation().PushPage(page, pageModel, modal, animate);
        }

        /// <summary>
        /// Pops the modal stack when asked to, or when this page model's page is still on it (it was
        /// pushed modally), whatever the argument; otherwise the container's own stack.
        /// </summary>
        public Task PopPageModel(bool modal = false, bool animate = true)
        {
            var navigation = Navigation();
            modal |= (navigation as Page)?.Navigation.ModalStack.Contains(_pageModel.CurrentPage) == true;
            if (modal)
            {
                _pageModel.RaisePageWasPopped();
            }
            return navigation.PopPage(modal, animate);
        }

        public Task PopPageModel(object data, bool modal = false, bool animate = true)
        {
            if (data != null)
            {
                _pageModel.PreviousPageModel?.ReverseInit(data);
            }
            return PopPageModel(modal, animate);
        }

        public Task PopToRoot(bool animate = true)
        {
            return Navigation().PopToRoot(animate);
        }

        public Task<FreshBasePageModel> SwitchSelectedRootPageModel<T>() where T : FreshBasePageModel
        {
            return Navigation().SwitchSelectedRootPageModel<T>();
        }

        private IFreshNavigationService Navigation()
        {
            return _pageModel.CurrentNavigationService
                ?? throw new InvalidOperationException($"{_pageModel.GetType().Name} has no navigation service.");
        }
    }
}
