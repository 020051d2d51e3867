// Stand-in for the FreshMvvm.Maui library: the base class of every page model (bindable state,
// Init/ReverseInit hand-over of data, page lifecycle hooks, navigation through CoreMethods).
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace FreshMvvm.Maui
{
    public abstract class FreshBasePageModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Navigation for this page model; set by the resolver, may be null for models built by hand.
        /// </summary>
        public IPageModelCoreMethods CoreMethods { get; set; }

        /// <summary>
        /// The page this model is bound to.
        /// </summary>
        public Page CurrentPage { get; set; }

        /// <summary>
        /// The page model that pushed this one; it receives the data handed to PopPageModel.
        /// </summary>
        public FreshBasePageModel PreviousPageModel { get; internal set; }

        /// <summary>
        /// The container that pushes and pops this page model's pages.
        /// </summary>
        public IFreshNavigationService CurrentNavigationService { get; internal set; }

        public void SetCurrentNavigationService(IFreshNavigationService navigationService)
        {
            CurrentNavigationService = navigationService;
        }

        /// <summary>
        /// Called once with the data passed to the push, before the page is bound.
        /// </summary>
        public virtual void Init(object initData)
        {
        }

        /// <summary>
        /// Called with the data that the next page model handed back when it was popped.
        /// </summary>
        public virtual void ReverseInit(object returnedData)
        {
        }

        protected virtual void ViewIsAppearing(object sender, EventArgs e)
        {
        }

        protected virtual void ViewIsDisappearing(object sender, EventArgs e)
        {
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises the name of the member (property or field) that the lambda reads, e.g. () => Title.
        /// </summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            RaisePropertyChanged(((MemberExpression)body).Member.Name);
        }

        /// <summary>
        /// Routes the page's lifecycle events to the protected hooks.
        /// </summary>
        internal void WireEvents(Page page)
        {
            page.Appearing += (sender, e) => ViewIsAppearing(sender, e);
            page.Disappearing += (sender, e) => ViewIsDisappearing(sender, e);
        }

        /// <summary>
        /// The page leaves the navigation for good: unbind it so it no longer drives this model.
        /// </summary>
        internal void RaisePageWasPopped()
        {
            if (CurrentPage != null)
            {
                CurrentPage.BindingContext = null;
            }
        }
    }
}
