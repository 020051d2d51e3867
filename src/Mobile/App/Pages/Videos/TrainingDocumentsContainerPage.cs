/*
 * Page that lists ListItems from the binding context, picking row templates with
 * ListDataTemplateSelector. It forwards taps to ItemTappedCommand, clears each selection at once
 * so rows never stay highlighted, and adds the inherited feedback button grid over the list.
 */
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.Pages.Videos;

public class TrainingDocumentsContainerPage : TemplatedBasePage
{
    public TrainingDocumentsContainerPage()
    {
        var listView = new ListView
        {
            BackgroundColor = Colors.BackgroundDark,
            HasUnevenRows = true,
            SeparatorVisibility = SeparatorVisibility.None,
            ItemTemplate = new ListDataTemplateSelector()
        };
#pragma warning disable CS8602 // Dereference of a possibly null reference.
        listView.SetBinding(ListView.ItemsSourceProperty, "ListItems");
        listView.SetBinding(ItemTapped.CommandProperty, "ItemTappedCommand");
#pragma warning restore CS8602 // Dereference of a possibly null reference.

        // Resetting SelectedItem to null raises ItemSelected again with a null item; the guard
        // returns there, so the handler doesn't loop.
        listView.ItemSelected += (sender, e) =>
        {
            if (e.SelectedItem == null)
            {
                return;
            }

            ((ListView)sender).SelectedItem = null;
        };

        var mainGrid = new Grid();
        mainGrid.Add(listView);
        // The feedback grid is added after the list, so it draws on top of it in the same cell.
        GetAppSurvey(mainGrid);
        Content = mainGrid;
    }
}
