/*
 * Builds the maintenance screen in code: a top notification, a short list bound to
 * ListItemsMaintenance and release text, stacked in a scroll view. Its list and tap handling work
 * as on the login page, but this page has no entry fields, no hidden content and no
 * binding-context hook.
 */
using GalroVex.Mobile.App.Controls;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.Login;
using GalroVex.Mobile.App.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace GalroVex.Mobile.App.Pages.Login
{
    public class MaintanancePage : TemplatedBasePage
    {
        public MaintanancePage()
        {
            BackgroundColor = Colors.BackgroundDark;

            var topNotificationView = new TopNotificationView();
            topNotificationView.SetBinding(IsVisibleProperty, "TopNotification");

            var lists = new ListView
            {
				VerticalOptions = LayoutOptions.Start,
				HeightRequest = 81,
				BackgroundColor = Colors.Divider,
				Margin = new Thickness(0, 30, 0, 0),
                HasUnevenRows = true,
                ItemTemplate = new ListDataTemplateSelector()
            };

            lists.SetBinding(ItemsView<Cell>.ItemsSourceProperty,"ListItemsMaintenance");
            lists.SetBinding(ItemTapped.CommandProperty, "ItemTappedCommand");

            // Clears each selection so the row does not stay highlighted. The null check stops the
            // second event that clearing raises.
            lists.ItemSelected += (sender, e) => 
            {
                if (e.SelectedItem == null) 
                    return;
                ((ListView)sender).SelectedItem = null;
            };

            var releaseInfo = new Label
            {
                Margin = new Thickness(0, 30),
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Colors.ReleaseInfoText,
                FontSize = 13
            };

            releaseInfo.SetBinding(Label.TextProperty, "ReleaseText");

            var scrollView = new ScrollView
            {
                Content = new StackLayout
                {
                    Children = { topNotificationView, lists, releaseInfo}
                }
            };

            Content = scrollView;
        }
    }
}
