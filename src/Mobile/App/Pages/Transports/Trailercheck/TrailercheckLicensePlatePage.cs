/*
 * Builds a trailer-check page in code where the user enters a license plate. All changing text and
 * visibility come from bindings by property name on the page's BindingContext. Two notification
 * areas sit above a card grid that holds a trailer image, an info label, the plate entry and
 * side-by-side back and next buttons. The finished outer grid goes through GetAppSurvey before it
 * becomes the page's Content.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Views;
using GalroVex.Mobile.App.Views.CustomViews;
using GalroVex.Mobile.App.Views.Transports;

namespace GalroVex.Mobile.App.Pages.Transports.Trailercheck
{
    public class TrailercheckLicensePlatePage: TemplatedBasePage
    {
        public TrailercheckLicensePlatePage()
        {
            var licenseCardTopNotification = new TopNotificationView();
            // Binding paths are plain strings, so renaming a view-model property only breaks the
            // binding at runtime, and the view keeps its default value.
            licenseCardTopNotification.SetBinding(TopNotificationView.IsVisibleProperty, "TopNotification");

            var licenseCardNotificationLabel = new Label();
            licenseCardNotificationLabel.SetBinding(Label.TextProperty, "NotificationLabelText");

            // The outer divider-coloured view shows through as a one-unit line under the info box,
            // because the inner view has a bottom margin of 1.
            var licenseCardIndicationNotification = new ContentView
            {
                BackgroundColor = Colors.Divider,
                Content = new ContentView
                {
                    BackgroundColor = Colors.Info,
                    Padding = new Thickness(10, 15),
                    Margin = new Thickness(0,0,0,1),
                    Content = licenseCardNotificationLabel,
                }
            };

            licenseCardIndicationNotification.SetBinding(ContentView.IsVisibleProperty, "IsVisibleNotification");

            var pageNotifications = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    licenseCardTopNotification,
                    licenseCardIndicationNotification,
                }
            };

            var cardImage = new Image
            {
                Source = "trailer",
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 50,
            };


            var trailerInfoLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 18,
                HorizontalTextAlignment = TextAlignment.Center
            };
            trailerInfoLabel.SetBinding(Label.TextProperty, "TrailerInfoLabelText");

            var loginEntry = new LoginEntry
            {
                Keyboard = Keyboard.Email,
                BackgroundColor = Colors.White,
            };
            // Entry.Text binds two-way by default, so typed text flows back into LicensePlate.
            loginEntry.SetBinding(Entry.TextProperty, "LicensePlate");

            var entryGrid = new Grid
            {
                BackgroundColor = Colors.Accent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 44,
                Padding = new Thickness(2),
            };
            // The accent grid's padding of 2 leaves a two-unit accent border around the white
            // entry.
            entryGrid.Add(loginEntry, 0, 0);

            var backButton = new TransportsLinkBackView();
            var nextButton = new TransportsButtonView();
            
            // Two equal star columns split the width in half, with back on the left and next on
            // the right.
            var buttonGrid = new Grid
            {
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star) }
                },
            };
            buttonGrid.Add(backButton, 0, 0);
            buttonGrid.Add(nextButton, 1, 0);

            // Each of the four Auto rows takes its child's height. With 50 padding on every side
            // and 20 between rows, the rows add 60 units of spacing.
            var cardGrid = new Grid
            {
                Padding = 50,
                RowSpacing = 20,
                RowDefinitions =
                {
                    new RowDefinition {Height = new GridLength(1, GridUnitType.Auto)},
                    new RowDefinition {Height = new GridLength(1, GridUnitType.Auto)},
                    new RowDefinition {Height = new GridLength(1, GridUnitType.Auto)},
                    new RowDefinition {Height = new GridLength(1, GridUnitType.Auto)},
                },
            };
            cardGrid.Add(cardImage, 0, 0);
            cardGrid.Add(trailerInfoLabel, 0, 1);
            cardGrid.Add(entryGrid, 0, 2);
            cardGrid.Add(buttonGrid, 0, 3);

            var content = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    pageNotifications,
                    cardGrid,

                }
            };

            var page = new Grid();
            page.Add(content);
            // The outer grid is passed in before it is assigned, so anything this call adds lives
            // in the same grid as the content.
            GetAppSurvey(page);

            Content = page;
        }
    }
}
