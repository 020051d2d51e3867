/*
 * Shows a centered waiting screen with a bold header bound to Title, a message bound to
 * Description and a looping loading animation, all stacked in one vertical layout.
 */
using GalroVex.Mobile.App.Helpers;
using SkiaSharp.Extended.UI.Controls;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Pages.Login
{
    public class SynchronizationPage : TemplatedBasePage
    {

        public SynchronizationPage()
        {

            var headerLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
            };
            headerLabel.SetBinding(Label.TextProperty, "Title");

            var messageLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
            };

            messageLabel.SetBinding(Label.TextProperty, "Description");

            // A RepeatCount of -1 makes the Lottie animation repeat without end, so it keeps
            // playing for as long as the page is shown.
            var syncAnimation =
                new SKLottieView
                {
                    Source = SKLottieImageSource.FromFile("loading.json"),
                    HeightRequest = 200,
                    WidthRequest = 200,
                    RepeatCount = -1
                };

            // Vertical centering keeps the header, message and animation grouped in the middle of
            // the screen, 5 units apart.
            Content = new VerticalStackLayout
                          {
                              BackgroundColor = Colors.BackgroundDark,
                              Children = { headerLabel, messageLabel, syncAnimation },
                              VerticalOptions = LayoutOptions.Center,
                              Spacing = 5
                          };
        }
    }
}
