/*
 * Builds a bordered 40-unit row that layers a plain stack, a flag image, a country name label and
 * an arrow in one grid cell; the stack, flag and label are handed out through public fields so
 * callers can fill and use them.
 */
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.Views.CustomViews;

public class NationalityButtonArrowed : ContentView
{
    public Image CountryFlagImage;

    /// <summary>
    /// Assigned through Assign(out ...) during construction; its 44-unit left margin clears the
    /// flag's 10-unit margin plus 24-unit width, leaving a 10-unit gap.
    /// </summary>
    public Label CountryTitleLabel;

    public VerticalStackLayout StackSelectCountry;

    public NationalityButtonArrowed()
    {
        Content = new StackLayout
        {
            Padding = 1,
            BackgroundColor = Colors.Divider,
            Children =
            {
                new Grid
                {
                    BackgroundColor = Colors.White,
                    RowDefinitions =
                    {
                        new RowDefinition(40)
                    },
                    Children =
                    {
                        new VerticalStackLayout
                        {
                            // As the first child this stack lies beneath the others, which are
                            // input transparent, so taps on them fall through to it.
                            BackgroundColor = Colors.White
                        }
                        .Rows(0)
                        .Assign(out StackSelectCountry),
                        new Image
                        {
                            HeightRequest = 24,
                            WidthRequest = 24,
                            Margin = new(10, 0, 0, 0),
                            Aspect = Aspect.AspectFill,
                            HorizontalOptions = LayoutOptions.Start,
                            VerticalOptions = LayoutOptions.Center,
                            InputTransparent = true
                        }.Rows(0)
                        .Assign(out CountryFlagImage),
                        new Label
                        {
                            Margin = new(44, 0, 0, 0),
                            VerticalOptions = LayoutOptions.Center,
                            InputTransparent = true
                        }.Rows(0)
                        .Assign(out CountryTitleLabel),
                        new Image
                        {
                            Source = "navi_arrow",
                            HeightRequest = 22,
                            WidthRequest = 22,
                            Margin = new(0, 0, 5, 0),
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.End,
                            Aspect = Aspect.AspectFit,
                            InputTransparent = true
                        }.Rows(0)
                    }
                }
            }
        };

    }
}
