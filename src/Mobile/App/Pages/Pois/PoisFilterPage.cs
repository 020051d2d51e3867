/*
 * Builds the POI filter page: an info-coloured notification label above a pull-to-refresh list,
 * both bound to a PoisFilterPageModel. The whole stack starts hidden and is handed to the page
 * model when a matching binding context is set, so this page never makes it visible itself.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Pages;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Pages.Pois;

public class PoisFilterPage : TemplatedBasePage
{
    private readonly StackLayout _content;

    public PoisFilterPage()
    {
        var notificationLabel = new Label();
        notificationLabel.SetBinding(Label.TextProperty, nameof(PageModels.Pois.PoisFilterPageModel.NotificationText));

        // The inner view carries the colour and padding. Its 1-unit bottom margin leaves a strip
        // of the stack's MenuBackground between the banner and the list, since the stack's spacing
        // is 0.
        var notificationLayout = new ContentView
        {
            Content = new ContentView
            {
                BackgroundColor = Colors.Info,
                Padding = new Thickness(10, 15),
                Margin = new Thickness(0, 0, 0, 1),
                Content = notificationLabel
            }
        };

        var list = new ListView
        {
            ItemTemplate = new ListDataTemplateSelector(),
            HasUnevenRows = true,
            SeparatorVisibility = SeparatorVisibility.None,
            IsPullToRefreshEnabled = true
        };

        list.SetBinding(ListView.ItemsSourceProperty, nameof(PageModels.Pois.PoisFilterPageModel.ListItems));
        list.SetBinding(ListView.RefreshCommandProperty, nameof(PageModels.Pois.PoisFilterPageModel.RefreshCommand));
        list.SetBinding(ListView.IsRefreshingProperty, nameof(PageModels.Pois.PoisFilterPageModel.IsRefreshing));

        // Resetting SelectedItem keeps rows from staying highlighted; the resulting second event
        // carries null and exits early.
        list.ItemSelected += (sender, e) =>
        {
            if (e.SelectedItem == null)
            {
                return;
            }

            ((ListView)sender).SelectedItem = null;
        };

        _content = new StackLayout
        {
            BackgroundColor = Colors.MenuBackground,
            Spacing = 0,
            Children =
            {
                notificationLayout,
                list
            },
            IsVisible = false
        };

        Content = _content;
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        if (BindingContext is PageModels.Pois.PoisFilterPageModel viewModel)
        {
            viewModel.Content = _content;
        }
    }
}
