/*
 * Shows the settings entries from SettingsPageModel in a list without separators whose rows size
 * to their own content, with taps going to ItemTappedCommand.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Views.CustomViews;

namespace GalroVex.Mobile.App.Pages.Settings;

public class SettingsPage : TemplatedBasePage
{
    public SettingsPage()
    {
        var list = new FixedListView()
        {
            BackgroundColor = Colors.BackgroundDark,
            ItemTemplate = new ListDataTemplateSelector(),
            HasUnevenRows = true,
            SeparatorVisibility = SeparatorVisibility.None
        };

        list.SetBinding(ItemsView<Cell>.ItemsSourceProperty,
               nameof(PageModels.Settings.SettingsPageModel.ListItems));

        list.SetBinding(ItemTapped.CommandProperty,
               nameof(PageModels.Settings.SettingsPageModel.ItemTappedCommand));

        list.ItemSelected += (sender, e) =>
        {
            if (e.SelectedItem == null)
                return;
            ((FixedListView)sender).SelectedItem = null;
        };

        // The list sits in a Grid instead of being the content itself, and that grid is passed to
        // the base page's GetAppSurvey before it becomes the page content.
        var gridMain = new Grid();
        gridMain.Add(list);

        GetAppSurvey(gridMain);

        Content = gridMain;
    }
}
