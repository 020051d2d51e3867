/*
 * Builds a full-screen web view page that has one toolbar item, a close item bound to
 * CloseCommand, and takes its web address from the ActivateUserUrlSource binding. Once a
 * GpmActivateUserPageModel becomes the binding context, the page connects the web view's
 * property-change and navigation events to that model and gives the model the web view.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Pages.Gpm
{
    public class GpmActivateUserPage : TemplatedBasePage
    {
        public Microsoft.Maui.Controls.WebView ActivateUserWebView;

        public GpmActivateUserPage()
        {
            // With the back button hidden, the close toolbar item is the visible way off the page.
            NavigationPage.SetHasBackButton(this, false);
            var closeButton = new ToolbarItem()
            {
                IconImageSource = "header_close",
                Order = ToolbarItemOrder.Primary
            };

            closeButton.SetBinding(MenuItem.CommandProperty, "CloseCommand");
            ToolbarItems.Add(closeButton);

            ActivateUserWebView = new Microsoft.Maui.Controls.WebView
            {
                Margin = new Thickness(0, 1, 0, 0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = App.ScreenSize.Width,
                HeightRequest = App.ScreenSize.Height
            };
            ActivateUserWebView.SetBinding(Microsoft.Maui.Controls.WebView.SourceProperty, "ActivateUserUrlSource");
            Content = ActivateUserWebView;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // For a null or different binding context nothing is wired, and the web view keeps
            // only its bindings.
            var viewModel = BindingContext as PageModels.Gpm.GpmActivateUserPageModel;
            if (viewModel != null)
            { 
                // The lambda lets the model's async handler run whenever any web view property
                // changes, including Source.
                ActivateUserWebView.PropertyChanged += async (sender, e) => await viewModel.SourcePropertyChangedAsync(sender, e);
                ActivateUserWebView.Navigating += viewModel.WebOnNavigating;
                ActivateUserWebView.Navigated += viewModel.WebOnEndNavigating;
                viewModel.ActivateUserWebView = ActivateUserWebView;
            }
        }
    }
}
