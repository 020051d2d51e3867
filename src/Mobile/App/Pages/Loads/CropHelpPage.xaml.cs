/*
 * Builds a full-page help popup in code: a title, three coloured captions each followed by a
 * fixed-size gesture picture, and an OK button, laid out in a three-row grid over a dimmed
 * background. Every piece of text and the button's command come from bindings to Title, First,
 * Second, Third, OkText and OkCommand. This constructor never sets the binding context, so the
 * caller must supply it for anything besides the pictures to show.
 */
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.Pages.Loads;

public class CropHelpPage : TemplatedPopupBasePage
{
	public CropHelpPage()
	{
		// The leading CC byte is the alpha, 204 of 255, so the page underneath stays faintly
		// visible through the black.
		this.BackgroundColor = Color.FromArgb("CC000000");

        // The Auto rows give the title and the button their natural height, and the star row hands
        // all remaining height to the help pictures.
        var parentGrid = new Grid
        {
            Margin = new Thickness(30, 15),
            RowDefinitions =
            {
                new RowDefinition{Height = new GridLength(1, GridUnitType.Auto)},
                new RowDefinition{Height = new GridLength(1, GridUnitType.Star)},
                new RowDefinition{Height = new GridLength(1, GridUnitType.Auto)}
            },
            ColumnDefinitions =
            {
                new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star)}
            }
        };

        var titleLabel = new Label
        {
            TextColor = Colors.White,
            VerticalTextAlignment = TextAlignment.Start,
            HorizontalTextAlignment = TextAlignment.Center
        };
        titleLabel.SetBinding(Label.TextProperty, "Title");
        parentGrid.Add(titleLabel, 0, 0);

        var firstLabel = new Label
        {
            TextColor = Color.FromArgb("#E6B035"),
            HorizontalTextAlignment = TextAlignment.Center
        };
        firstLabel.SetBinding(Label.TextProperty, "First");

        // The 140 by 80 request keeps all three pictures the same size whatever the pixel size of
        // each image asset.
        var firstImage = new Image
        {
            HorizontalOptions = LayoutOptions.Center,
            HeightRequest = 80,
            WidthRequest = 140,
            Source = "info_zoom"
        };

        var secondLabel = new Label
        {
            TextColor = Color.FromArgb("#E6B035"),
            HorizontalTextAlignment = TextAlignment.Center
        };
        secondLabel.SetBinding(Label.TextProperty, "Second");

        var secondImage = new Image
        {
            HorizontalOptions = LayoutOptions.Center,
            HeightRequest = 80,
            WidthRequest = 140,
            Source = "info_pinch"
        };

        var thirdLabel = new Label
        {
            TextColor = Color.FromArgb("#E6B035"),
            HorizontalTextAlignment = TextAlignment.Center
        };
        thirdLabel.SetBinding(Label.TextProperty, "Third");

        var thirdImage = new Image
        {
            HorizontalOptions = LayoutOptions.Center,
            HeightRequest = 80,
            WidthRequest = 140,
            Source = "info_rotate"
        };

        var stackLayout = new StackLayout
        {
            Spacing = 5,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            Children =
            {
                firstLabel,
                firstImage,
                secondLabel,
                secondImage,
                thirdLabel,
                thirdImage
            }

        };
        parentGrid.Add(stackLayout, 0, 1);

        var okButton = new Button
        {
            BackgroundColor = Color.FromArgb("#E6B035"),
            TextColor = Colors.White,
            VerticalOptions = LayoutOptions.End
        };
        okButton.SetBinding(Button.TextProperty, "OkText");
        // Nothing in this page closes the popup, so dismissing it on OK rests entirely on the
        // bound OkCommand.
        okButton.SetBinding(Button.CommandProperty, "OkCommand");
        parentGrid.Add(okButton, 0, 2);


        Content = parentGrid;
	}
}
