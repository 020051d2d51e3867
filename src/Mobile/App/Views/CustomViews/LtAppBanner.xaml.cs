/*
 * Shows a 50-unit white banner of two images, a bold caption and a link icon; a tap anywhere on it
 * opens a fixed web address in the device's external browser. The handler acts only when the
 * parent's binding context is a DashboardPageModel, switching that model's service-call UI on
 * before the browser call and off after it, then logging an event through App.Firebase.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.Loads;
using Microsoft.Maui.ApplicationModel;

namespace GalroVex.Mobile.App.Views.CustomViews;

public class LtAppBanner : ContentView
{
    public LtAppBanner()
    {
        HeightRequest = 50;
        // Columns 0, 1 and 3 size to their content and column 2 takes what is left, so the caption
        // stretches and pushes the link icon to the right edge.
        var grid = new Grid
        {
            BackgroundColor = Colors.White,
            RowSpacing = 0,
            ColumnSpacing = 0,
            ColumnDefinitions =
            {
                new ColumnDefinition()
                {
                    Width = GridLength.Auto
                },
                new ColumnDefinition()
                {
                    Width = GridLength.Auto
                },
                 new ColumnDefinition()
                     {
                         Width = GridLength.Star
                     },
                new ColumnDefinition()
                                        {
                         Width = GridLength.Auto
                     }
            }
        };

        var tapGesture = new TapGestureRecognizer();
        tapGesture.Tapped += ExternalLinkTapped;

        grid.Add(new Image
        {

            Source = "lt_now_red",
            VerticalOptions = LayoutOptions.Start,
            WidthRequest = 25,
            HeightRequest = 25,
            Aspect = Aspect.AspectFill,
        }, 0, 0);
        grid.Add(new Image
        {
            Source = "lt_now",
            Aspect = Aspect.AspectFill,
            Margin = 5,
        }, 1, 0);
        grid.Add(new Label
        {
            Text = "GALROVEX NOW",
            FontSize = 16,
            FontAttributes = FontAttributes.Bold,
            TextColor = Colors.Primary,
            Margin = new Thickness(10, 0, 0, 0),
            VerticalTextAlignment = TextAlignment.Center,

        }, 2, 0);
        grid.Add(new StackLayout
        {
            VerticalOptions = LayoutOptions.Center,
            Children =
            {
                new Image
                {
                    Source = "lt_now_external_link",
                    HeightRequest = 15,
                    Aspect = Aspect.AspectFill,
                    Margin = new Thickness(30, 10, 10, 10),

                }
            }
        }, 3, 0);

        // The recognizer is on the whole grid, not on the icon, so every cell of the banner reacts
        // to a tap.
        grid.GestureRecognizers.Add(tapGesture);

        Content = grid;
    }

    async void ExternalLinkTapped(object sender, EventArgs e)
    {
        // With any other binding context on the parent the tap does nothing at all, so the banner
        // responds only when its parent is bound to this page model.
        if (Parent.BindingContext is not DashboardPageModel model)
        {
            return;
        }

        model.PrepareServiceCallUi();
        //DELAY FOR LOADING INDICATOR
        await Task.Delay(300);

        await Browser.OpenAsync("https://galrovex-now.example?utm_source=LT_app&utm_medium=LTN_link",
                new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.External,
                    TitleMode = BrowserTitleMode.Show,
                    PreferredToolbarColor = Microsoft.Maui.Graphics.Color.FromRgb(0, 82, 158)
                });

        model.FinishServiceCallUi();

        // The event is logged only after OpenAsync has returned and the model's UI state has been
        // reset.
        App.Firebase.LogEvent("WGS_ltnow_link");
    }



}
