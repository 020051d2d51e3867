/*
 * Builds a pull-to-refresh list in code, bound by property name to the binding context's items,
 * tap command, refresh command and refreshing state.
 */
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.Views.Pois;

public class PoisListView : ContentView
{
    public PoisListView()
    {
        this.SetBinding(IsVisibleProperty, "IsVisible");

        var list = new ListView
        {
            ItemTemplate = new ListDataTemplateSelector(),
            HasUnevenRows = true,
            SeparatorVisibility = SeparatorVisibility.None,
            BackgroundColor = Helpers.Colors.Divider,
            IsPullToRefreshEnabled = true
        };

        list.SetBinding(ListView.ItemsSourceProperty, "ListItems");
        list.SetBinding(ItemTapped.CommandProperty, "ItemTappedCommand");
        list.SetBinding(ListView.RefreshCommandProperty, "RefreshCommand");
        list.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing");
        // Clears the selection right after each pick, so no row stays highlighted and the same row
        // can be picked again.
        list.ItemSelected += (sender, e) =>
        {
            // Clearing the selection raises ItemSelected again with a null item, and this return
            // ends that second pass.
            if (e.SelectedItem == null)
            {
                return;
            }
            else
            {
                ((ListView)sender).SelectedItem = null;
            }
        };

        Content = list;
    }
}
