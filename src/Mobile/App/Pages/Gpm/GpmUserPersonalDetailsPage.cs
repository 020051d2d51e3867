/*
 * Builds, in code, a scrollable form for editing a user's personal details. Above the form sit
 * notification banners. The form holds a two-option title choice, first and last name entries, an
 * email entry, a nationality selector, a birthdate picker, a resend-confirmation button and a send
 * button. Almost every text, colour, visibility, enabled state and action is bound by property
 * name to GpmUserPersonalDetailsPageModel, so the page keeps no form data itself. When the binding
 * context becomes that model, the page hands it the initially hidden content stack and the
 * nationality control, and drops the close toolbar item unless the session is a guest login.
 */
using GalroVex.Mobile.App.Controls;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.Gpm;
using GalroVex.Mobile.App.Views;
using GalroVex.Mobile.App.Views.CustomViews;

namespace GalroVex.Mobile.App.Pages.Gpm;

public class GpmUserPersonalDetailsPage : TemplatedBasePage
{
    /// <summary>
    /// Outer stack holding the banners and the form grid. It is built with IsVisible false and is
    /// passed to the model in OnBindingContextChanged; nothing in this page makes it visible.
    /// </summary>
    VerticalStackLayout _content;
    /// <summary>
    /// Kept as a field so OnBindingContextChanged can give the model the same instance that is
    /// placed in the grid.
    /// </summary>
    NationalityButtonArrowed _nationalityButtonArrowed;

    public GpmUserPersonalDetailsPage()
    {
        // The close item is added to ToolbarItems here only, so clearing ToolbarItems in
        // OnBindingContextChanged removes it for the rest of this page instance's life.
        var closeButton = new ToolbarItem
        {
            IconImageSource = "header_close",
            Order = ToolbarItemOrder.Secondary
        };

        closeButton.SetBinding(MenuItem.CommandProperty, nameof(GpmUserPersonalDetailsPageModel.CloseCommand));
        ToolbarItems.Add(closeButton);

        // Two separate banners with their own visibility flags, TopNotification and
        // IsVisibleNotification, so either can show without the other.
        var topNotificationView = new TopNotificationView();
        topNotificationView.SetBinding(TopNotificationView.IsVisibleProperty, nameof(GpmUserPersonalDetailsPageModel.TopNotification));
        var topNotificationTextLabel = new Label();
        topNotificationTextLabel.SetBinding(Label.TextProperty, nameof(GpmUserPersonalDetailsPageModel.NotificationText));
        // The outer view's Divider colour shows only through the inner view's 1-unit bottom
        // margin, which draws a thin divider line under the Info-coloured text banner.
        var topNotificationStackLayout = new ContentView
        {
            BackgroundColor =  Colors.Divider,
            Content = new ContentView
            {
                BackgroundColor =  Colors.Info,
                Padding = new Thickness(10, 15),
                Margin = new Thickness(0, 0, 0, 1),
                Content = topNotificationTextLabel,

            }
        };
        topNotificationStackLayout.SetBinding(ContentView.IsVisibleProperty, nameof(GpmUserPersonalDetailsPageModel.IsVisibleNotification));
        // Spacing 0 stacks the two banners with no gap between them.
        var stackVerLayout = new StackLayout
        {
            Spacing = 0,
            Children =
            {
                topNotificationView,
                topNotificationStackLayout
            }
        };

        var mrIconSource = new Image
        {
            VerticalOptions = LayoutOptions.Center,
            HeightRequest = 22,
            WidthRequest = 22,
            Aspect = Aspect.AspectFit,
        };
        mrIconSource.SetBinding(Image.SourceProperty, nameof(GpmUserPersonalDetailsPageModel.MrIconSource));

        var mrLabelText = new Label
        {
            VerticalOptions = LayoutOptions.Center,
        };
        
        mrLabelText.SetBinding(Label.TextProperty, nameof(GpmUserPersonalDetailsPageModel.MrLabelText));
        mrLabelText.SetBinding(Label.TextColorProperty, nameof(GpmUserPersonalDetailsPageModel.LabelTextColor));

        // Tapping anywhere on the row runs MrSelectCommand. Which option looks selected depends
        // only on the image the model supplies through MrIconSource.
        var mrStackRadioButton = new HorizontalStackLayout
        {
            Spacing = 5,
            Padding = 5,
            Children = { mrIconSource, mrLabelText }
        };
        // The same UpdateUserEnabled flag drives the enabled state of every editable control below
        // except the email entry.
        mrStackRadioButton.SetBinding(VisualElement.IsEnabledProperty, nameof(GpmUserPersonalDetailsPageModel.UpdateUserEnabled));

        var mrStackLayoutTapGestureRecognizer = new TapGestureRecognizer();
        mrStackLayoutTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(GpmUserPersonalDetailsPageModel.MrSelectCommand));
        mrStackRadioButton.GestureRecognizers.Add(mrStackLayoutTapGestureRecognizer);

        var msIconSource = new Image
        {
            VerticalOptions = LayoutOptions.Center,
            HeightRequest = 20,
            WidthRequest = 20,
            Aspect = Aspect.AspectFill,
        };
        msIconSource.SetBinding(Image.SourceProperty, nameof(GpmUserPersonalDetailsPageModel.MsIconSource));

        var msLabelText = new Label
        {
            VerticalOptions = LayoutOptions.Center,
        };
        
        msLabelText.SetBinding(Label.TextProperty, nameof(GpmUserPersonalDetailsPageModel.MsLabelText));
        msLabelText.SetBinding(Label.TextColorProperty, nameof(GpmUserPersonalDetailsPageModel.LabelTextColor));

        var msStackRadioButton = new HorizontalStackLayout
        {
            Spacing = 5,
            Padding = 5,
            Children = { msIconSource, msLabelText }
        };
        msStackRadioButton.SetBinding(VisualElement.IsEnabledProperty, nameof(GpmUserPersonalDetailsPageModel.UpdateUserEnabled));

        var msStackLayoutTapGestureRecognizer = new TapGestureRecognizer();
        msStackLayoutTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(GpmUserPersonalDetailsPageModel.MsSelectCommand));
        msStackRadioButton.GestureRecognizers.Add(msStackLayoutTapGestureRecognizer);

        // Puts the Mr and Ms rows side by side, 15 units apart, in grid row 0.
        var titleRadioButtonsStackLayout = new HorizontalStackLayout
        {
            Spacing = 15,
            Children = {mrStackRadioButton, msStackRadioButton},
        };

        // MaxLength 35 limits how many characters can be typed into the first name.
        var userFirstNameEntryView = new LoginEntry
        {
            MaxLength = 35,
        };
        userFirstNameEntryView.SetBinding(Entry.PlaceholderProperty, nameof(GpmUserPersonalDetailsPageModel.FirstNamePlaceholder));
        userFirstNameEntryView.SetBinding(Entry.PlaceholderColorProperty, nameof(GpmUserPersonalDetailsPageModel.FirstNamePlaceholderColor));
        userFirstNameEntryView.SetBinding(Entry.TextProperty, nameof(GpmUserPersonalDetailsPageModel.FirstName));
        
        userFirstNameEntryView.SetBinding(Entry.TextColorProperty, nameof(GpmUserPersonalDetailsPageModel.FirstNameColor));

        // Locking differs by platform. On Android the entry's IsEnabled follows UpdateUserEnabled.
        // On iOS IsEnabled is left unbound, and InputTransparent follows UpdateUserDisabled
        // instead, so touches pass through when that flag is true. On any other platform neither
        // binding is set, so the entry stays editable.
        if (DeviceInfo.Platform == DevicePlatform.Android)
            userFirstNameEntryView.SetBinding(VisualElement.IsEnabledProperty, nameof(GpmUserPersonalDetailsPageModel.UpdateUserEnabled));

        if (DeviceInfo.Platform == DevicePlatform.iOS)
            userFirstNameEntryView.SetBinding(VisualElement.InputTransparentProperty, nameof(GpmUserPersonalDetailsPageModel.UpdateUserDisabled));

        // The Divider-coloured grid with Padding 1 acts as a 1-unit border around the entry. Its
        // single star row and column make the entry fill everything inside that border.
        var userFirstNameEntryRectLayout = new Grid
        {
            BackgroundColor = Colors.Divider,
            Padding = 1,
            RowDefinitions  =  new ()
            {
                new() {Height = new GridLength(1, GridUnitType.Star)}
            },
            ColumnDefinitions =  new ()
            {
                new () { Width = new GridLength(1, GridUnitType.Star) }
            }
        };
        userFirstNameEntryRectLayout.Add(userFirstNameEntryView,0,0);

        // Same setup as the first name: 35-character limit, placeholder and text-colour bindings,
        // the same platform-specific locking and the same bordered grid.
        var userLastNameEntryView = new LoginEntry
        {
            MaxLength = 35,
        };
        userLastNameEntryView.SetBinding(Entry.PlaceholderProperty, nameof(GpmUserPersonalDetailsPageModel.LastNamePlaceholder));
        userLastNameEntryView.SetBinding(Entry.PlaceholderColorProperty, nameof(GpmUserPersonalDetailsPageModel.LastNamePlaceholderColor));
        userLastNameEntryView.SetBinding(Entry.TextProperty, nameof(GpmUserPersonalDetailsPageModel.LastName));

        userLastNameEntryView.SetBinding(Entry.TextColorProperty, nameof(GpmUserPersonalDetailsPageModel.LastNameColor));

        if (DeviceInfo.Platform == DevicePlatform.Android)
            userLastNameEntryView.SetBinding(VisualElement.IsEnabledProperty, nameof(GpmUserPersonalDetailsPageModel.UpdateUserEnabled));

        if (DeviceInfo.Platform == DevicePlatform.iOS)
            userLastNameEntryView.SetBinding(VisualElement.InputTransparentProperty, nameof(GpmUserPersonalDetailsPageModel.UpdateUserDisabled));

        var userLastNameEntryRectLayout = new Grid
        {
            BackgroundColor = Colors.Divider,
            Padding = 1,
            RowDefinitions  =  new ()
            {
                new() {Height = new GridLength(1, GridUnitType.Star)}
            },
            ColumnDefinitions =  new ()
            {
                new () { Width = new GridLength(1, GridUnitType.Star) }
            }
        };
        userLastNameEntryRectLayout.Add(userLastNameEntryView,0,0);

        // Placed in an Auto-height grid row, so when this notification is hidden the row takes no
        // height, although RowSpacing still adds space around it.
        var userMeanNameRestrictedNotification = new TopNotificationView();
        userMeanNameRestrictedNotification.SetBinding(TopNotificationView.IsVisibleProperty, nameof(GpmUserPersonalDetailsPageModel.IsVisibleEditingRestrictedNotification));
        var editMeanNameLabel = new Label()
        {
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(0,5,0,0),
        };
        // Bound to FormattedText rather than Text, so the model can supply a label made of several
        // styled spans.
        editMeanNameLabel.SetBinding(Label.FormattedTextProperty, nameof(GpmUserPersonalDetailsPageModel.UserNameLabelFormattedText));

        // The email entry has no IsEnabled or InputTransparent binding, so it stays editable
        // whatever UpdateUserEnabled is. It is limited to 50 characters and opens the email
        // keyboard.
        var newEmailEntryView = new LoginEntry
        {
            MaxLength = 50,
            Keyboard = Keyboard.Email,
        };
        newEmailEntryView.SetBinding(Entry.PlaceholderProperty, nameof(GpmUserPersonalDetailsPageModel.NewEmailPlaceholder));
        newEmailEntryView.SetBinding(Entry.PlaceholderColorProperty, nameof(GpmUserPersonalDetailsPageModel.NewEmailPlaceholderColor));
        newEmailEntryView.SetBinding(Entry.TextProperty, nameof(GpmUserPersonalDetailsPageModel.NewEmail));
        
        newEmailEntryView.SetBinding(Entry.TextColorProperty, nameof(GpmUserPersonalDetailsPageModel.NewEmailColor));
        
        var newEmailEntryRectLayout = new Grid
        {
            BackgroundColor = Colors.Divider,
            Padding = 1,
            RowDefinitions =  new()
            {
                new() {Height = new GridLength(1, GridUnitType.Star)}
            },
            ColumnDefinitions =  new ()
            {
                new() {Width = new GridLength(1, GridUnitType.Star)}
            }
        };
        
        newEmailEntryRectLayout.Add(newEmailEntryView,0,0);

        var nationalityLabel = new Label
        {
            FontAttributes = FontAttributes.Bold,
        };
        nationalityLabel.SetBinding(Label.TextProperty, nameof(GpmUserPersonalDetailsPageModel.NationalityLabelText));
        nationalityLabel.SetBinding(Label.TextColorProperty, nameof(GpmUserPersonalDetailsPageModel.LabelTextColor));
        
        // Bindings are set on the control's inner flag image and title label, so the model drives
        // what they show. The whole control is disabled together with the other editable fields.
        _nationalityButtonArrowed = new NationalityButtonArrowed();
        _nationalityButtonArrowed.CountryFlagImage.SetBinding(Image.SourceProperty, nameof(GpmUserPersonalDetailsPageModel.NationalityCountryFlag));
        _nationalityButtonArrowed.CountryTitleLabel.SetBinding(Label.TextProperty, nameof(GpmUserPersonalDetailsPageModel.NationalityCountryTitleLabelText));
        _nationalityButtonArrowed.CountryTitleLabel.SetBinding(Label.TextColorProperty, nameof(GpmUserPersonalDetailsPageModel.NationalityCountryTitleLabelTextColor));
        _nationalityButtonArrowed.SetBinding(VisualElement.IsEnabledProperty, nameof(GpmUserPersonalDetailsPageModel.UpdateUserEnabled));
        
        // The tap recogniser sits on the control's StackSelectCountry part rather than on the
        // control itself, so only taps on that part run SelectCountryCommand.
        var stackSelectCountryTapGestureRecognizer = new TapGestureRecognizer();
        stackSelectCountryTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(GpmUserPersonalDetailsPageModel.SelectCountryCommand));
        _nationalityButtonArrowed.StackSelectCountry.GestureRecognizers.Add(stackSelectCountryTapGestureRecognizer);

        var birthdateLabel = new Label
        {
            FontAttributes = FontAttributes.Bold,
        };
        birthdateLabel.SetBinding(Label.TextProperty, nameof(GpmUserPersonalDetailsPageModel.BirthdateLabelText));
        birthdateLabel.SetBinding(Label.TextColorProperty, nameof(GpmUserPersonalDetailsPageModel.LabelTextColor));

        // The picker's Title label shows BirthdateText. Tapping it runs BirthdateCommand, so
        // picking and storing the date is left to the model.
        var birthdatePicker = new DatePickerEntry();
        birthdatePicker.Title.SetBinding(Label.TextProperty, nameof(GpmUserPersonalDetailsPageModel.BirthdateText));
        birthdatePicker.Title.SetBinding(Label.TextColorProperty, nameof(GpmUserPersonalDetailsPageModel.BirthdateTextColor));

        birthdatePicker.SetBinding(VisualElement.IsEnabledProperty, nameof(GpmUserPersonalDetailsPageModel.UpdateUserEnabled));
        var birthdateTapGestureRecognizer = new TapGestureRecognizer();
        birthdateTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(GpmUserPersonalDetailsPageModel.BirthdateCommand));
        birthdatePicker.GestureRecognizers.Add(birthdateTapGestureRecognizer);
        // Shown only while IsResendConfirmMailButtonVisible is true. Its action and caption both
        // come from the model.
        var buttonResendConfirmMail = new Button
        {
            HeightRequest = 40,
            TextColor = Colors.White,
            FontAttributes = FontAttributes.Bold,
            FontSize = 14,
            BackgroundColor = Colors.DashboardButton,
            Margin = new Thickness(0, 5,0,0),
        };
        buttonResendConfirmMail.SetBinding(Button.CommandProperty, nameof(GpmUserPersonalDetailsPageModel.ResendConfirmMailButtonCommand));
        buttonResendConfirmMail.SetBinding(Button.TextProperty, nameof(GpmUserPersonalDetailsPageModel.ResendConfirmMailButtonText));
        buttonResendConfirmMail.SetBinding(VisualElement.IsVisibleProperty, nameof(GpmUserPersonalDetailsPageModel.IsResendConfirmMailButtonVisible));

        // No Command is bound on the button itself. Its enabled state, caption, margin and
        // visibility come from the model.
        var sendButton = new LkwButton
        {
            HeightRequest = 40,
        };
        sendButton.SetBinding(LkwButton.IsEnabledProperty, nameof(GpmUserPersonalDetailsPageModel.IsSendButtonEnabled));
        sendButton.SetBinding(LkwButton.TextProperty, nameof(GpmUserPersonalDetailsPageModel.SendButtonText));
        sendButton.SetBinding(View.MarginProperty, nameof(GpmUserPersonalDetailsPageModel.SendButtonMargin));
        sendButton.SetBinding(VisualElement.IsVisibleProperty, nameof(GpmUserPersonalDetailsPageModel.IsSendButtonVisible));
        
        var sendButtonStackLayout = new VerticalStackLayout
        {
            Children = { sendButton },
        };
        // SendButtonCommand is reached through this recogniser on the surrounding stack, not
        // through a Command on the button.
        var sendButtonTapGestureRecognizer = new TapGestureRecognizer();
        sendButtonTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(GpmUserPersonalDetailsPageModel.SendButtonCommand));
        sendButtonStackLayout.GestureRecognizers.Add(sendButtonTapGestureRecognizer);

        // One column and 13 rows, matched by index to the Add calls below. Fixed rows give a known
        // height: for example, rows 1, 2, 5, 7 and 9 are 40 units for the entries and pickers, and
        // rows 6 and 8 are 20 units for captions. Rows 3, 4 and 10 are Auto, so hidden items there
        // collapse. Row 11 is 50 units for the 40-unit send button plus its bound margin. Row 12
        // (10 units) is left empty as bottom space.
        var grid = new Grid
        {
            RowSpacing = 10,
            RowDefinitions = 
            {
                new RowDefinition(30),
                new RowDefinition(40),
                new RowDefinition(40),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(40),
                new RowDefinition(20),
                new RowDefinition(40),
                new RowDefinition(20),
                new RowDefinition(40),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(50),
                new RowDefinition(10),
            },
            Margin = new Thickness(10,10)
        };
        // Grid.Add takes column then row, so every item goes into column 0 and only the row
        // changes.
        grid.Add(titleRadioButtonsStackLayout, 0, 0);

        grid.Add(userFirstNameEntryRectLayout, 0, 1);
        grid.Add(userLastNameEntryRectLayout, 0, 2);

        grid.Add(userMeanNameRestrictedNotification, 0, 3);
        grid.Add(editMeanNameLabel, 0, 4);
        
        grid.Add(newEmailEntryRectLayout, 0, 5);
       
        grid.Add(nationalityLabel, 0, 6);
        grid.Add(_nationalityButtonArrowed, 0, 7);
        grid.Add(birthdateLabel, 0, 8);
        grid.Add(birthdatePicker, 0, 9);
        grid.Add(buttonResendConfirmMail,0,10);
        grid.Add(sendButtonStackLayout, 0, 11);
        
        // Starts hidden, so neither the banners nor the form show until the model, which receives
        // this stack, makes it visible.
        _content = new VerticalStackLayout
        {
            Children = { stackVerLayout, grid },
            IsVisible = false,
        };
        // The ScrollView lets the fixed-height rows scroll when they are taller than the screen.
        var stackContentContainer = new ScrollView
        {
            Content = _content
        };

        var parentLayout = new Grid()
        {
            Children = { stackContentContainer },
        };
        GetAppSurvey(parentLayout);
        Content = parentLayout;
    }

    /// <summary>
    /// Runs each time BindingContext is set. The base call comes first so inherited handling runs
    /// before the model gets the page's controls.
    /// </summary>
    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        // If the binding context is anything other than this model, the model gets no control
        // references and the toolbar is left alone.
        if (BindingContext is GpmUserPersonalDetailsPageModel model)
        {
            model.Content = _content;
            model.NationalityButtonArrowed = _nationalityButtonArrowed;
            // Non-guest sessions lose the close item. Because ToolbarItems.Clear removes every
            // item, any item added elsewhere would be removed too.
            if (!App.IsGuestLoginSession)
            {
                ToolbarItems.Clear();
            }
        }
    }
}
