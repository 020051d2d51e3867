/*
 * Builds, entirely in code, a modal password prompt whose views all bind by name to the binding
 * context. It has a header with the Title text and a close button, a masked entry bound to
 * Password, and Close and OK buttons bound to CloseCommand and OkCommand. The page only lays out
 * views, so acting on the entered password is left to whatever object supplies those commands. The
 * four document-string properties on the page raise change notification, but the layout built here
 * binds none of them.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Views.CustomViews;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.Pages.Gpm;

public class GpmCheckPasswordPopUpPage : TemplatedPopupBasePage
{
    string passport;
    public string Passport
    {
        get { return passport;}
        set
        {
            // Ordinal comparison treats only an exact character-for-character match as unchanged.
            // On a match the setter returns before storing or notifying, so assigning the same
            // value again does not refresh bindings. The other three properties follow the same
            // pattern.
            if (string.Equals(passport, value, StringComparison.Ordinal))
                return;
            passport = value;
            // With no argument, the caller's member name is used, so listeners see a change to
            // Passport.
            OnPropertyChanged();
        }
    }
    string identityCard;
    public string IdentityCard
    {
        get { return identityCard;}
        set
        {
            if (string.Equals(identityCard, value, StringComparison.Ordinal))
                return;
            identityCard = value;
            OnPropertyChanged();
        }
    }
    string drivingLicense;
    public string DrivingLicense
    {
        get { return drivingLicense;}
        set
        {
            if (string.Equals(drivingLicense, value, StringComparison.Ordinal))
                return;
            drivingLicense = value;
            OnPropertyChanged();
        }
    }
    string samsungDidKarte;
    public string SamsungDidKarte
    {
        get { return samsungDidKarte;}
        set
        {
            if (string.Equals(samsungDidKarte, value, StringComparison.Ordinal))
                return;
            samsungDidKarte = value;
            OnPropertyChanged();
        }
    }

    public GpmCheckPasswordPopUpPage()
    {
        var titleStackView = new Label
        {
            Margin = new Thickness(10, 0),
            TextColor = Colors.White,
            FontAttributes = FontAttributes.Bold,
            FontSize = 17,
            LineBreakMode = LineBreakMode.TailTruncation,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center
        };
        // No source is given, so the path "Title" is resolved on the binding context, not on this
        // page's own Title.
        titleStackView.SetBinding(Label.TextProperty, nameof(Title));
        // This half-unit-wide white box acts as a thin vertical separator between the title and
        // the close button.
        var verticalLine = new BoxView { WidthRequest = 0.5d, BackgroundColor = Colors.White };
        var closeButtonStackView = new Button
        {
            ImageSource = "header_close",
            WidthRequest = 50,
            HeightRequest = 50
        };
        // The bottom Close button binds the same CloseCommand, so both ways of closing behave
        // identically.
        closeButtonStackView.SetBinding(Button.CommandProperty, "CloseCommand");
            
        // The Star first column takes all leftover width. The title therefore fills the bar, and
        // the Auto separator and close button sit at the right edge.
        var buttonsStackView = new Grid
        {
            ColumnSpacing = 5,
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Auto)
            },
            BackgroundColor = Colors.Primary
        };
        buttonsStackView.Add(titleStackView, 0, 0);
        buttonsStackView.Add(verticalLine, 1, 0);
        buttonsStackView.Add(closeButtonStackView, 2, 0);
        
        var label = new Label
        {
            FontAttributes = FontAttributes.Bold
        };
        label.SetBinding(Label.TextProperty, "PasswordLabelText");
        var plateLoginEntry = new LoginEntry
        {
            IsPassword = true
        };
        // Entry text binds two-way by default, so typed characters flow into the context's
        // Password.
        plateLoginEntry.SetBinding(Entry.TextProperty, "Password");
        plateLoginEntry.Focus();
        
        // The Divider-coloured grid with padding 1 leaves a one-unit band of that colour around
        // the entry, which draws a thin border.
        var bottomEntryBorder = new Grid
        {
            BackgroundColor = Colors.Divider,
            Padding = 1
        };
        bottomEntryBorder.Add(plateLoginEntry, 0, 0);
        
        var entryStackView = new Grid
        {
            RowSpacing = 1,
            Padding = new Thickness(10, 20, 10, 20),
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
            }
        };
        entryStackView.Add(label, 0, 0);
        entryStackView.Add(bottomEntryBorder, 0, 1);
        
        var closeButton = new Button
        {
            Margin = new Thickness(0, 0, 10, 10),
            WidthRequest = 120
        };
        closeButton.SetBinding(Button.TextProperty, "CloseText");
        closeButton.SetBinding(Button.CommandProperty, "CloseCommand");
        var saveButton = new Button
        {
            Margin = new Thickness(0, 0, 10, 10),
            WidthRequest = 120
        };
        saveButton.SetBinding(Button.TextProperty, "OkText");
        saveButton.SetBinding(Button.CommandProperty, "OkCommand");
        // Column 0 stays empty and its Star width absorbs the spare space. This right-aligns Close
        // and OK, with OK last.
        var buttonsStackView2 = new Grid
        {
            ColumnSpacing = 5,
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Auto)
            }
        };
        buttonsStackView2.Add(closeButton, 1, 0);
        buttonsStackView2.Add(saveButton, 2, 0);

        // Margin 20 and centred vertical placement make a white card floating mid-screen. Its rows
        // hold the header, the entry and the buttons, top to bottom.
        var contentGrid = new Grid
        {
            Margin = 20,
            VerticalOptions = LayoutOptions.Center,
            BackgroundColor = Colors.White,
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto)
            }
        };
        contentGrid.Add(buttonsStackView, 0, 0);
        contentGrid.Add(entryStackView, 0, 1);
        contentGrid.Add(buttonsStackView2, 0, 2);

        Content = contentGrid;
    }

    /// <summary>
    /// Returning true marks the back press as handled, so the hardware back button does not close
    /// the popup. The bound buttons are left as the way out.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        return true;
    }
}
