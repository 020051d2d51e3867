/*
 * Builds, in code, a popup with a colored title bar, a white content area and a footer holding a
 * cancel text and an OK button, stacked as three rows of one outer grid. Every text, command,
 * image, visibility and alignment is bound by property name to the binding context. A view model
 * exposing Title, Content, CancelText, CancelVisible, CancelCommand, OkText, OkImage, OkCommand
 * and OkHorizontalOptions therefore drives the whole popup. A back button press is reported as
 * handled, so it does not leave the page.
 */
using CommunityToolkit.Maui.Views;
using GalroVex.Mobile.App.Controls;
using GalroVex.Mobile.App.Helpers;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.Pages
{
    public class PopupBasePage : TemplatedPopupBasePage
    {
        public PopupBasePage()
        {

            // A fixed 40-unit height with tail truncation keeps a long title on one line ending in
            // an ellipsis instead of growing the header.
            Label titleLabel = new Label
            {
                HeightRequest = 40,
                TextColor = Colors.White,
                FontAttributes = FontAttributes.Bold,
                FontSize = 17 ,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(10, 0, 10, 0)
            };
            titleLabel.SetBinding(Label.TextProperty, "Title");

            StackLayout headerStackLayout = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = Colors.Primary,
                Children =
                {
                    titleLabel
                }
            };

            // The body uses ClipboardCopyLabel and is bound through Label.TextProperty, just as an
            // ordinary label would be.
            var contentLabel = new ClipboardCopyLabel
            {

                Margin = new Thickness(10, 0, 10, 0)
            };
            contentLabel.SetBinding(Label.TextProperty, "Content");

            StackLayout contentStackLayout = new StackLayout
            {
                Spacing = 0,
                BackgroundColor = Colors.White,
                Children =
                {
                    contentLabel
                }
            };

            var cancelLabel = new Label
            {
                TextColor = Colors.Primary,
                FontAttributes= FontAttributes.Bold
            };
            cancelLabel.SetBinding(Label.TextProperty, "CancelText");

            // The cancel label sits in its own layout, so both the visibility binding and the tap
            // gesture attach to the wrapper; hiding it through CancelVisible also removes the tap
            // target.
            var verticalStackLayout = new VerticalStackLayout
            {
                Children =
                {
                     cancelLabel
                },
                VerticalOptions = LayoutOptions.Center
            };
            verticalStackLayout.SetBinding(VisualElement.IsVisibleProperty, "CancelVisible");

            // The tap recognizer carries CancelCommand, because a Label has no command property of
            // its own.
            var cancelTapGestureRecognizer = new TapGestureRecognizer();
            cancelTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "CancelCommand");
            verticalStackLayout.GestureRecognizers.Add(cancelTapGestureRecognizer);

            var button = new Button
            {
                Margin = new Thickness(0,10,10,10),
                WidthRequest = 80,
                HeightRequest = 40,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Colors.Primary
            };
            button.SetBinding(Button.TextProperty, "OkText");
            button.SetBinding(Button.ImageSourceProperty, "OkImage");
            button.SetBinding(Button.CommandProperty, "OkCommand");
            button.SetBinding(View.HorizontalOptionsProperty, "OkHorizontalOptions");

            // Column 0 is a star column with nothing placed in it, so it takes up the spare width
            // and pushes the cancel text (column 1) and the button (column 2) to the right.
            Grid footerView = new Grid
            {
                BackgroundColor = Colors.MenuBackground,
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                },

                ColumnSpacing = 10
            };

            footerView.Add(verticalStackLayout, 1, 0);
            footerView.Add(button, 2, 0);

            //Let's create the overall design of our popup
            Grid gridOuter = new Grid
            {
                BackgroundColor = Colors.White,
                Margin = 20,
                RowSpacing = 10,
                VerticalOptions = LayoutOptions.Center,
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                },
            };

            // Row 0 is the header, row 1 the content and row 2 the footer; with all rows Auto and
            // VerticalOptions Center, the popup is only as tall as its content and is centered
            // inside a 20-unit margin.
            gridOuter.Add(headerStackLayout, 0, 0);
            gridOuter.Add(contentStackLayout, 0, 1);
            gridOuter.Add(footerView, 0, 2);

            Content = gridOuter;
        }

        #region Prevent Back Button
        /// <summary>
        /// Returning true marks the back press as handled, so the default back navigation does not
        /// run while this page is shown.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
          return true;
        }
        #endregion
    }
}
