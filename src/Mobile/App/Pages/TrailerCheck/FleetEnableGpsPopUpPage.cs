/*
 * Builds, in code, a modal popup with three stacked rows: a primary-coloured header holding a
 * title and a close button, a white message area, and a command strip with one OK button. All
 * text, commands and the OK button's visibility come from bindings to properties of
 * FleetEnableGpsPopUpPageModel, so they resolve only once the binding context exposes those names.
 * The hardware back button is swallowed, so the popup is left only through its bound commands.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.TrailerCheck;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.Pages.TrailerCheck;

public class FleetEnableGpsPopUpPage : TemplatedPopupBasePage
{
    public FleetEnableGpsPopUpPage()
    {
        // Tail truncation keeps a long title on one line, so it does not grow past the fixed
        // 40-unit header height. StartAndExpand lets the title take whatever width the rule and
        // the 50-unit close button leave.
        var bar = new Label
        {
            HeightRequest = 40,
            Margin = new Thickness(20, 0, 20, 0),
            TextColor = Colors.White,
            FontAttributes = FontAttributes.Bold,
            FontSize = 17,
            LineBreakMode = LineBreakMode.TailTruncation,
            VerticalTextAlignment = TextAlignment.Center,
            HorizontalOptions = LayoutOptions.StartAndExpand,
        };
        bar.SetBinding(Label.TextProperty, nameof(FleetEnableGpsPopUpPageModel.Title));

        // A half-unit-wide white strip that acts as a vertical separator between the title and the
        // close button; in the horizontal header it takes the row's height.
        var rule = new BoxView
        {
            WidthRequest = 0.5,
            BackgroundColor = Colors.White,
        };

        var close = new Button
        {
            ImageSource = "header_close",
            HorizontalOptions = LayoutOptions.End,
            WidthRequest = 50,
            HeightRequest = 50,
        };
        // The close button runs CancelCommand. Because back presses are blocked, this and the OK
        // button are the only exits the page itself offers.
        close.SetBinding(Button.CommandProperty, nameof(FleetEnableGpsPopUpPageModel.CancelCommand));

        var headerBar = new StackLayout
        {
            BackgroundColor = Colors.Primary,
            Orientation = StackOrientation.Horizontal,
            Spacing = 3,
            Children = { bar, rule, close, },
        };

        var qtyLabel = new Label
        {
            Margin = 10,
        };
        qtyLabel.SetBinding(Label.TextProperty, nameof(FleetEnableGpsPopUpPageModel.Content));

        var content = new StackLayout
        {
            BackgroundColor = Colors.White,
            Spacing = 0,
            Children =
            {
                qtyLabel,
            },
        };

        var bottomRule = new BoxView
        {
            HeightRequest = 1,
            BackgroundColor = Colors.Divider,
        };

        // Groups the message and a 1-unit divider so the divider stays directly under the text
        // inside the middle grid row.
        var skus = new StackLayout
        {
            Spacing = 0,
            Children = { content, bottomRule, },
        };

        var okButton = new Button
        {
            Margin = new Thickness(0, 10, 10, 10),
            WidthRequest = 180,
            HeightRequest = 40,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.EndAndExpand,
        };
        okButton.SetBinding(Button.TextProperty, nameof(FleetEnableGpsPopUpPageModel.OkText));
        okButton.SetBinding(Button.CommandProperty, nameof(FleetEnableGpsPopUpPageModel.OkCommand));
        // The model can hide OK entirely, which leaves the close button as the only way out.
        okButton.SetBinding(IsVisibleProperty, nameof(FleetEnableGpsPopUpPageModel.OkIsVisible));

        var commands = new StackLayout
        {
            BackgroundColor = Colors.MenuBackground,
            Orientation = StackOrientation.Horizontal,
            Spacing = 0,
            Children = { okButton, },
        };

        // The header and command rows size to their content, and the message row takes the
        // remaining star height. Centering the grid vertically keeps a short message from
        // stretching the popup.
        var grid = new Grid
        {
            Margin = 15,
            Padding = 5,
            VerticalOptions = LayoutOptions.Center,
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                new RowDefinition { Height = GridLength.Auto },
            },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
            },
        };

        grid.Add(headerBar, 0, 0);
        grid.Add(skus, 0, 1);
        grid.Add(commands, 0, 2);

        Content = grid;
    }

    /// <summary>
    /// Returning true consumes the back press, so the popup stays open until CancelCommand or
    /// OkCommand acts.
    /// </summary>
    protected override bool OnBackButtonPressed() => true;
}
