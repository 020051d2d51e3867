/*
 * Shows a list of nationality countries under a 4-unit coloured top border. Rows are built by
 * ListDataTemplateSelector from the bound ListItems, and taps are sent to ItemTappedCommand. When
 * a GpmSelectNationalityCountryPageModel becomes the BindingContext, the page hands it the list
 * control through ListViewReference.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.Gpm;
using GalroVex.Mobile.App.Views.CustomViews;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Pages.Gpm;

public class GpmSelectNationalityCountryPage : TemplatedBasePage
{
    #region VIEW_STRUCTURES
    /// <summary>
    /// Readonly and set once in the constructor, so the reference handed to the model is the list
    /// that is on screen.
    /// </summary>
    private readonly FixedListView NationalityCountriesList;
    #endregion

    public GpmSelectNationalityCountryPage() : base()
    {
        NationalityCountriesList = new FixedListView
        {
            ItemTemplate = new ListDataTemplateSelector(),
            HasUnevenRows = true,
            BackgroundColor = Colors.BackgroundDark
        };

        NationalityCountriesList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "ListItems");
        NationalityCountriesList.SetBinding(ItemTapped.CommandProperty, "ItemTappedCommand");

        // Clears the selection after each pick; the null event raised by clearing returns early
        // instead of looping.
        NationalityCountriesList.ItemSelected += (sender, e) =>
        {
            if (e.SelectedItem == null)
                return;

            ((ListView)sender).SelectedItem = null;
        };

        // A fixed 4-unit strip across the top, above the list.
        var border = new BoxView
        {
            HeightRequest = 4,
            BackgroundColor = Color.FromArgb("#4699CE")
        };

        Content = new StackLayout
        {
            BackgroundColor = Colors.BackgroundDark,
            Spacing = 0,
            Children =
                {
                    border,
                    NationalityCountriesList
                }
        };
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        // Runs on every context change; a context of any other type leaves no model holding the
        // list.
        if (BindingContext is GpmSelectNationalityCountryPageModel viewModel)
            viewModel.ListViewReference = NationalityCountriesList;
    }
}
