/*
 * Builds the login screen entirely in code: email and password rows, a login control, an optional
 * video link, a list of items and release text, all stacked in a scroll view. Every changing value
 * and every action comes from bindings by property name on the binding context, so the page holds
 * no login logic of its own. The main stack starts hidden. When the binding context is a
 * LoginPageModel, the page hands it the login button and that stack so the model can work on them
 * directly.
 */
using GalroVex.Mobile.App.Controls;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.Login;
using GalroVex.Mobile.App.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace GalroVex.Mobile.App.Pages.Login
{
    public class LoginPage : TemplatedBasePage
    {
        /// <summary>
        /// Kept as a field only so OnBindingContextChanged can pass this button to the page model.
        /// </summary>
        private LkwButton _login;
        /// <summary>
        /// Root stack of all visible content. It is created hidden, and nothing in this page sets
        /// it visible, so it stays hidden unless whoever holds the reference given to
        /// LoginPageModel shows it.
        /// </summary>
        private StackLayout _content;
        public LoginPage()
        {
            BackgroundColor = Colors.BackgroundDark;

            var topNotificationView = new TopNotificationView();
            // Shows the notification view only while the bound TopNotification value is true.
            topNotificationView.SetBinding(IsVisibleProperty, "TopNotification");

            var emailIcon = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 20,
                WidthRequest = 20,
                Aspect = Aspect.AspectFill
            };
            emailIcon.SetBinding(Image.SourceProperty, "EmailIconPath");

            var emailIconContainer = new ContentView
            {
				BackgroundColor = Colors.LoginIconBackground,
				Content = emailIcon,
            };

            var emailEntry = new ClearableEntry
            {
                Keyboard = Keyboard.Email
            };

            emailEntry.SetBinding(ClearableEntry.TextProperty, "Email");
            emailEntry.SetBinding(ClearableEntry.PlaceholderProperty, "EmailPlaceholder");
            // Both entries bind their text color to the same LoginValidationColor, so one
            // validation state colors the email and password text together.
            emailEntry.SetBinding(ClearableEntry.TextColorProperty, "LoginValidationColor");

            // The Divider background shows through the 1-unit padding and the 1-unit column gap,
            // drawing a thin border around and between the icon and the entry. The row is 38 high,
            // so the whole grid is 40 high.
            var emailGrid = new Grid
            {
                BackgroundColor = Colors.Divider,
                Padding = 1.0f,
                ColumnSpacing = 1
            };

            emailGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(38) });
            // A fixed 38-wide icon column matches the 38-high row, keeping the icon cell square.
            // The star column gives the entry all remaining width.
            emailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(38) });
            emailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            emailGrid.Add(emailIconContainer, 0, 0);
            emailGrid.Add(emailEntry, 1, 0);

            var passwordIcon = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 20,
                WidthRequest = 20,
                Aspect = Aspect.AspectFill
            };
            var passwordIconContainer = new ContentView
            {
				BackgroundColor = Colors.LoginIconBackground,
                Content = passwordIcon
            };

            passwordIcon.SetBinding(Image.SourceProperty, "PasswordIconPath");

            var passwordEntry = new ClearableEntry
            {
                IsPassword = true
            };

            passwordEntry.SetBinding(ClearableEntry.TextProperty, "Password");
            passwordEntry.SetBinding(ClearableEntry.PlaceholderProperty, "PasswordPlaceholder");
            passwordEntry.SetBinding(ClearableEntry.TextColorProperty, "LoginValidationColor");

            var passwordGrid = new Grid
            {
                BackgroundColor = Colors.Divider,
                Padding = 1.0f,
                ColumnSpacing = 1
            };

            passwordGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(38) });
            passwordGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(38) });
            passwordGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            passwordGrid.Add(passwordIconContainer, 0, 0);
            passwordGrid.Add(passwordEntry, 1, 0);

            // The button gets only its title and enabled state from bindings. No command is bound
            // to the button itself.
            _login = new LkwButton();
            _login.SetBinding(KewlButton.TextProperty, "LoginButtonTitle");
            _login.SetBinding(KewlButton.IsEnabledProperty, "LoginEnabled");

            // First set up a login button to be contained in a stacklayout.
            var loginStack = new StackLayout();
            loginStack.Children.Add(_login);

            // Then add a tap gesture to this stacklayout.
            var loginTap = new TapGestureRecognizer();
            // The login action is wired to a tap on the stack around the button, not to the
            // button. Any change to how the button handles taps should be checked against this
            // gesture.
            loginStack.GestureRecognizers.Add(loginTap);
            loginTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("LoginCommand"));

            // Pull everything together into another stack, setting spacings and such.
            var loginStackContainer = new StackLayout
            {
                Margin = new Thickness(30, 30, 30, 10),
                Children = { emailGrid, passwordGrid, loginStack },
                Spacing = 5
            };

            var videoImage = new Image
            {
                Source = "login_video",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 20,
                WidthRequest = 20,
                Aspect = Aspect.AspectFill
            };
            var videoLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                TextColor = Colors.Primary,
                LineBreakMode = LineBreakMode.TailTruncation,
            };

            videoLabel.SetBinding(Label.TextProperty, "LoginVideoName");

            // Starts hidden so the video link does not flash before the binding applies
            // IsVisibleLoginVideo.
            var loginVideoStackContainer = new StackLayout
            {
                IsVisible = false,
                Spacing = 5,
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 15, 0, 0),
                Padding = new Thickness(30, 10, 30, 10),
                HorizontalOptions = LayoutOptions.Center,
                Children =
                    {
                        videoImage,
                        videoLabel
                    }
            };
            loginVideoStackContainer.SetBinding(IsVisibleProperty, "IsVisibleLoginVideo");

            var loginVideoTap = new TapGestureRecognizer();
            loginVideoStackContainer.GestureRecognizers.Add(loginVideoTap);
            loginVideoTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("LoginVideoCommand"));

            var lists = new ListView
            {
				BackgroundColor = Colors.Transparent,
				HeightRequest = Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.Android ? 232 : 220,
				MinimumHeightRequest = Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.Android ? 232 : 220,
                Margin = new Thickness(0,15,0,0),
                HasUnevenRows = false,
                ItemTemplate = new ListDataTemplateSelector()
            };

            lists.SetBinding(ItemsView<Cell>.ItemsSourceProperty,"ListItems");
            lists.SetBinding(ItemTapped.CommandProperty, "ItemTappedCommand");

            // Clears the selection right after each pick, so no row stays highlighted and the same
            // row can be picked again. The tapped-item command handles the actual action.
            lists.ItemSelected += (sender, e) => 
            {
                // Setting SelectedItem to null raises ItemSelected again with a null item. This
                // early return stops that second call from looping.
                if (e.SelectedItem == null) 
                    return;
                ((ListView)sender).SelectedItem = null;
            };

            var releaseInfo = new Label
            {
                Margin = new Thickness(0, 0, 0, 30),
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Colors.ReleaseInfoText,
                FontSize = 13
            };

            releaseInfo.SetBinding(Label.TextProperty, "ReleaseText");

            _content = new StackLayout 
            {
                Spacing = 0,
                Children = { topNotificationView, loginStackContainer, loginVideoStackContainer, lists, releaseInfo },
                IsVisible = false
            };

            var scrollView = new ScrollView
            {
                Content = _content,
            };

            // The scroll view is placed in a Grid, and that grid is passed to GetAppSurvey before
            // it becomes the page content.
            var grid = new Grid();
            grid.Add(scrollView);
            GetAppSurvey(grid);
            
            Content = grid;
        }

        /// <summary>
        /// Runs whenever the binding context is set or replaced. The base call comes first so that
        /// inherited bindings update before the model receives its references.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Any other binding context type gets no references. The bindings still apply, but
            // nothing in this page sets the content visible.
            if (BindingContext is LoginPageModel bind)
            {
                bind.LoginButton = _login;
                bind.Content = _content;
            }
        }
    }
}
