/*
 * Builds a page that stacks a notification header above a list of items, all bound by name to the
 * binding context. The whole block starts hidden. Once a GpmDocumentsAdd1PageModel becomes the
 * binding context, the page hands the block to it through the model's Content property. Nothing in
 * this page makes the block visible, so that is up to the model.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.Gpm;
using GalroVex.Mobile.App.Views;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.Pages.Gpm;

public class GpmDocumentsAdd1Page : TemplatedBasePage
{
   /// <summary>
   /// Keeps the hidden container after construction so OnBindingContextChanged can pass it to the
   /// page model.
   /// </summary>
   private StackLayout _content;

   public GpmDocumentsAdd1Page() 
   {
      var topNotificationView = new TopNotificationView();
      topNotificationView.SetBinding(IsVisibleProperty, "TopNotification");

      var notificationTitleLabel = new Label
      {
         FontAttributes = FontAttributes.Bold
      };
      notificationTitleLabel.SetBinding(Label.TextProperty, "NotificationTitle");
      var notificationTextLabel = new Label();
      notificationTextLabel.SetBinding(Label.TextProperty, "NotificationText");

      var stackLayout = new StackLayout
         {
            Spacing = 0,
            Children = { notificationTitleLabel, notificationTextLabel }
         };
         
         
      // The outer view has the Divider background and the inner view has a bottom margin of 1.
      // Together they show a one-unit divider line under the Info-coloured notification box.
      var notificationView = new ContentView
      {
         Content = new ContentView
         {
               Padding = new Thickness(10, 15), 
               BackgroundColor = Colors.Info,
               Margin = new Thickness(0, 0, 0, 1),
               Content = stackLayout
         },
         BackgroundColor = Colors.Divider
      };
      notificationView.SetBinding(IsVisibleProperty, "IsVisibleNotification");
      
      var notificationWithListView = new StackLayout
      {
         Spacing = 0,
         Children =
         {
            topNotificationView,
            notificationView
         }
      };

      var notificationsListView = new ListView
      {
         ItemTemplate = new ListDataTemplateSelector(),
         BackgroundColor = Colors.BackgroundDark,
         HasUnevenRows = true,
         SeparatorVisibility = SeparatorVisibility.None
      };
      notificationsListView.SetBinding(ListView.ItemsSourceProperty, "ListItems");
      notificationsListView.SetBinding(ItemTapped.CommandProperty, "ItemTappedCommand");
         // Clearing the selection right after a pick keeps the row from staying highlighted, and
         // lets a second tap on the same row register as a selection again. Setting it to null
         // raises ItemSelected again with a null item, which the null check returns on.
         notificationsListView.ItemSelected += (sender, e) =>
         {
            if (e.SelectedItem is null)
               return;

            ((ListView)sender).SelectedItem = null;
         };

       
      // The container starts invisible, and this page never sets it visible.
      _content = new StackLayout
       {
          Spacing = 0,
          IsVisible = false,
          Children =
          {
             notificationWithListView,
             notificationsListView
          }
       };

      var grid = new Grid();
      grid.Add(_content);
         
      GetAppSurvey(grid);
      
      Content = grid;
   }

   protected override void OnBindingContextChanged()
   {
      base.OnBindingContextChanged();

      // For a null context or a different model type, the container is handed to no one.
      if (BindingContext is not GpmDocumentsAdd1PageModel pageModel)
          return;

      pageModel.Content = _content;
   }
}
