/*
 * Builds a full-page contact-details list in code. A ListView takes its rows from the page model's
 * ResultsList binding and its row layout from a template selector. The list sits in a grid that is
 * also passed to GetAppSurvey.
 */
using GalroVex.Mobile.App.Helpers;
using Microsoft.Maui.Platform;


namespace GalroVex.Mobile.App.Pages.ContactPerson;

public class ContactDetailsPage : TemplatedBasePage
{
    public ContactDetailsPage()
    {
        this.BackgroundColor = Colors.BackgroundDark;
        var resultsList = new ListView
        {
            ItemTemplate = new GalroVex.Mobile.App.Helpers.ListDataTemplateSelector(),
            HasUnevenRows = true,
            BackgroundColor = GalroVex.Mobile.App.Helpers.Colors.BackgroundDark,
            SeparatorVisibility = SeparatorVisibility.None,
            IsPullToRefreshEnabled = false,
            Margin = DeviceInfo.Platform == DevicePlatform.iOS ?
            new Thickness(10) : new Thickness(0)
        };

        resultsList.SetBinding(ListView.ItemsSourceProperty, nameof(PageModels.ContactPerson.ContactDetailsPageModel.ResultsList));
        resultsList.ItemSelected += (sender, e) =>
        {
            // Clearing the selection below raises ItemSelected again with a null item. This early
            // return ends that second pass, so a tapped row never stays highlighted.
            if (e.SelectedItem == null)
                return;

            ((ListView)sender).SelectedItem = null;
        };


        var mainPageLayout = new Grid();

        mainPageLayout.Add(resultsList);
        GetAppSurvey(mainPageLayout);

        this.Content = mainPageLayout;
    }
}
