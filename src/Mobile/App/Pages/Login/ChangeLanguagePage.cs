/*
 * Builds a language list page: a list bound to the page model's ListItems, with taps routed to its
 * ItemTappedCommand, placed in a grid that GetAppSurvey also receives. The back button logs an
 * event before normal back handling.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Views;
using GalroVex.Mobile.App.Views.CustomViews;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Pages.Login;

public class ChangeLanguagePage : TemplatedBasePage
{
    public ChangeLanguagePage()
    {
        var languageList = new FixedListView
        {
            HasUnevenRows = true,
            ItemTemplate = new ListDataTemplateSelector(),
            BackgroundColor = Colors.BackgroundDark
        };

        languageList.SetBinding(ListView.ItemsSourceProperty, "ListItems");
        languageList.SetBinding(ItemTapped.CommandProperty, "ItemTappedCommand");

        // Clearing SelectedItem raises ItemSelected again with a null item, which the null check
        // returns on; the clear also lets the same row be picked a second time.
        languageList.ItemSelected += (sender, e) =>
        {
            if (e.SelectedItem == null)
            {
                return;
            }

            ((ListView)sender).SelectedItem = null;
        };

        var layout = new Grid();
        layout.Add(languageList);

        GetAppSurvey(layout);

        Content = layout;
    }

    protected override bool OnBackButtonPressed()
    {
        App.Firebase.LogEvent("WGS_action_return", System.Array.Empty<Parameter>());
        return base.OnBackButtonPressed();
    }
}
