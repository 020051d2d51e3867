/*
 * Shows the page model's ListItems in a list of fixed 96-unit rows, routes taps to its
 * ItemTappedCommand and drops each selection at once so no row stays highlighted.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Views.CustomViews;

namespace GalroVex.Mobile.App.Pages.Settings;

public class SetPartnerNumberPage : TemplatedBasePage
{
    public SetPartnerNumberPage()
    {
        BackgroundColor = Colors.BackgroundDark;

        var list = new FixedListView()
        {
            BackgroundColor = BackgroundColor = Colors.BackgroundDark,
            ItemTemplate = new ListDataTemplateSelector(),
            HasUnevenRows = false,
            RowHeight = 96
        };

        list.SetBinding(ListView.ItemsSourceProperty,
               nameof(PageModels.Settings.SetPartnerNumberPageModel.ListItems));

        list.SetBinding(ItemTapped.CommandProperty,
               nameof(PageModels.Settings.SetPartnerNumberPageModel.ItemTappedCommand));

        // Setting SelectedItem to null raises ItemSelected again; the null check ends that second
        // pass.
        list.ItemSelected += (sender, e) =>
        {
            if (e.SelectedItem == null)
                return;
            ((FixedListView)sender).SelectedItem = null;
        };

        Content = list;
    }
}
