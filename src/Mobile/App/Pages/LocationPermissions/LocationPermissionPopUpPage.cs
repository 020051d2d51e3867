/*
 * Builds a prompt asking for location access, with all visible text and both actions supplied by
 * bindings against the page's binding context. A bordered grid stacks two rows: a scrollable block
 * with an image, title and description, and below it an allow button and a decline label whose
 * taps run OkCommand and CancelCommand. The back button is swallowed, so the prompt is not
 * dismissed by back navigation.
 */
using GalroVex.Mobile.App.Helpers;
using Microsoft.Maui.Controls.Shapes;
using GalroVex.Mobile.App.Controls;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Pages.LocationPermissions
{
    public class LocationPermissionPopUpPage : TemplatedPopupBasePage
    {
        public LocationPermissionPopUpPage()
        {
            // The three auto-height rows keep the image, title and description stacked in that
            // order, each sized to its content.
            var warningElements = new Grid {
                RowSpacing = 20, 
                Padding = 20, 
                BackgroundColor = Colors.BackgroundDark, 
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto },
                                   new RowDefinition { Height = GridLength.Auto },
                                   new RowDefinition { Height = GridLength.Auto },
                } 
            };

            // This grid holds the two actions: the allow button in row 0 and the decline label in
            // row 1.
            var matchElements = new Grid {
                RowSpacing = 20, 
                Padding = 20, 
                BackgroundColor = Colors.BackgroundDark, 
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto },
                                   new RowDefinition { Height = GridLength.Auto }
                }
            };

            // The outer two-row grid puts the scrollable text block on top and the actions below
            // it. Because the actions sit outside the scroll view, they are not scrolled away with
            // the text.
            var permissionElements = new Grid {
                RowSpacing = 20, 
                Padding = 20, 
                BackgroundColor = Colors.BackgroundDark, 
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto }, 
                                    new RowDefinition { Height = GridLength.Auto } } 
            };

            var permissionImage = new Image
            {
                Source = "location_permissions",
                Margin = new Thickness(0, 10, 0, 0),
                WidthRequest = 120,
                HeightRequest = 120
            };

            warningElements.Add(permissionImage, 0, 0);

            var titleLabel = new Label
            {
                FontSize = 26, 
                HorizontalTextAlignment = TextAlignment.Center, 
                TextColor = Colors.Primary             
            };
            titleLabel.SetBinding(Label.TextProperty, "LabelTitleText");
            warningElements.Add(titleLabel, 0, 1);

            var warning = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 0, 10)
            }; 
            warning.SetBinding(Label.TextProperty, "LabelDescriptionText");
            warningElements.Add(warning, 0, 2);

            // The allow action is wired as a tap recognizer bound to OkCommand on the wrapping
            // StackLayout, not as a command on the button itself.
            var allowButton = new LkwButton { HeightRequest = 40 };
            allowButton.SetBinding(LkwButton.TextProperty, "LabelAllowText");
            var allowLayout = new StackLayout { Children = { allowButton } };
            var allowTap = new TapGestureRecognizer();
            allowTap.SetBinding(TapGestureRecognizer.CommandProperty, "OkCommand");
            allowLayout.GestureRecognizers.Add(allowTap);
            matchElements.Add(allowLayout, 0, 0);

            var notAllowLabel = new Label { HorizontalTextAlignment = TextAlignment.Center, TextColor = Colors.Primary };
            notAllowLabel.SetBinding(Label.TextProperty, "LabelNotAllowText");
            // Vertical padding of 10 enlarges the tappable area around the decline text, which
            // runs CancelCommand.
            var notAllowLayout = new StackLayout { Children = { notAllowLabel }, Padding = new Thickness(0, 10) };
            var notAllowTap = new TapGestureRecognizer();
            notAllowTap.SetBinding(TapGestureRecognizer.CommandProperty, "CancelCommand");
            notAllowLayout.GestureRecognizers.Add(notAllowTap);
            matchElements.Add(notAllowLayout, 0, 1);

            var innerScrollView = new ScrollView { Content = warningElements, BackgroundColor = Colors.BackgroundDark };

            permissionElements.Add(innerScrollView, 0, 0);
            permissionElements.Add(matchElements, 0, 1);

            // A padding of 1 plus a 1-unit stroke draws a thin accent outline around the content.
            // The centered layout options keep the border from stretching to the page edges, and a
            // 20-unit margin is kept around it.
            var frame = new Border
            {
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Content = permissionElements,
                            Padding = 1,
                            Margin = 20,
                            Stroke = Colors.Accent,
                            StrokeThickness = 1,
            };
            
            Content = frame;
        }

        /// <summary>
        /// Returning true marks the back press as handled, so the page is not popped; leaving goes
        /// through the bound commands.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
