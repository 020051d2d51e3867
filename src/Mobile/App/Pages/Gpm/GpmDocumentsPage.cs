/*
 * Builds the documents screen in code: a toolbar info button, a notification area and a list of
 * items, all driven through binding paths on the page model. The notification area and the list
 * sit in one stack that starts hidden. When a GpmDocumentsPageModel becomes the BindingContext,
 * the page passes that stack to the model's Content property. The list clears its own selection
 * after each pick, and taps are routed to ItemTappedCommand.
 */
using Microsoft.Maui.Controls;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Pages;
using GalroVex.Mobile.App.PageModels.Gpm;

namespace GalroVex.Mobile.App.Pages.Gpm
{
    public class GpmDocumentsPage : TemplatedBasePage
    {
        /// <summary>
        /// Keeps the notification-plus-list stack so that OnBindingContextChanged can hand it to
        /// the page model after construction.
        /// </summary>
        StackLayout _content;

        public GpmDocumentsPage()
        {
            var infoTabItem = new ToolbarItem
            {
                IconImageSource = "tab_info_active",
                Order = ToolbarItemOrder.Primary
            };
            infoTabItem.SetBinding(MenuItem.CommandProperty, "InfoCommand");
            ToolbarItems.Add(infoTabItem);

            // The top notification view's visibility follows TopNotification, while the info panel
            // below it follows IsVisibleNotification separately.
            var viewsTopNotificationView = new Views.TopNotificationView();
            viewsTopNotificationView.SetBinding(VisualElement.IsVisibleProperty, "TopNotification");

            var notificationLabel = new Label();
            notificationLabel.SetBinding(Label.TextProperty, "NotificationText");

            // The outer view has a Divider background and the inner panel has a 1-unit bottom
            // margin, so the outer colour shows through that gap as a 1-unit line under the
            // notification text.
            var notificationContentView = new ContentView
            {
                BackgroundColor = Colors.Divider,
                Content = new ContentView
                {
                    BackgroundColor = Colors.Info,
                    Padding = new Thickness(10, 15),
                    Margin = new Thickness(0, 0, 0, 1),
                    Content = notificationLabel
                }
            };
            notificationContentView.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleNotification");

            var notificationStack = new StackLayout
            {
                Spacing = 0,
                Children = { viewsTopNotificationView, notificationContentView }
            };

            var controlsFixedListView = new ListView
            {
                ItemTemplate = new Helpers.ListDataTemplateSelector(),
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                BackgroundColor = Colors.BackgroundDark
            };
            controlsFixedListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "ListItems");
            controlsFixedListView.SetBinding(View.MarginProperty, "ListMargin");
            controlsFixedListView.SetBinding(Helpers.ItemTapped.CommandProperty, "ItemTappedCommand");
            // Clearing SelectedItem raises ItemSelected again with null, and the early return
            // stops that second event from looping. Clearing also keeps the row from staying
            // highlighted and lets the same row be picked again.
            controlsFixedListView.ItemSelected += (sender, e) =>
            {
                if (e.SelectedItem == null)
                    return;

                ((ListView)sender).SelectedItem = null;
            };

            // IsVisible starts false, so nothing in this stack shows until that value changes, for
            // example through the reference passed to the model.
            _content = new StackLayout
            {
                Spacing = 0,
                IsVisible = false,
                Children =
                {
                    notificationStack,
                    controlsFixedListView
                }
            };

            var grid = new Grid();
            grid.Add(_content);

            // GetAppSurvey receives the grid after _content is already its child; because the grid
            // has no row or column definitions, any further child shares the same cell.
            GetAppSurvey(grid);

            Content = grid;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The type check skips any other binding context, null included; since this runs on
            // every context change, each new model receives the same stack.
            if (BindingContext is GpmDocumentsPageModel viewModel)
                viewModel.Content = _content;
        }
    }
}
