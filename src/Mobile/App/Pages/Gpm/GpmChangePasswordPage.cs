/*
 * Builds a change-password form in code and binds every part of it by property name to the page
 * model: a notification area, a current-password field, three security-rule rows of icon and text,
 * new and repeat password fields, and a send button. The form's stack starts hidden inside a
 * scroll view. The page never shows that stack itself. It passes the stack to the
 * GpmChangePasswordPageModel when that model becomes the binding context. Entry text,
 * placeholders, colors, rule icons, rule text, whether the button is enabled and the send command
 * all come from bindings, so the page holds no form state of its own.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Views;
using GalroVex.Mobile.App.Views.CustomViews;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.Pages.Gpm
{
    public class GpmChangePasswordPage : TemplatedBasePage
    {
        private StackLayout _content;

        public GpmChangePasswordPage()
        {
            var notificationView = new TopNotificationView();
            // The notification view follows TopNotification, and the text banner below follows
            // IsVisibleNotification. They are separate, so either, both or neither may show.
            notificationView.SetBinding(VisualElement.IsVisibleProperty, "TopNotification");

            var notificationText = new Label();
            notificationText.SetBinding(Label.TextProperty, "NotificationText");

            // The outer view has the Divider background, and the inner view has a 1-unit bottom
            // margin. A 1-unit strip of divider color therefore shows under the info-colored
            // banner as its lower edge.
            var topNotificationGrid = new ContentView
            {
                BackgroundColor = Colors.Divider,
                Content = new ContentView
                { 
                    BackgroundColor = Colors.Info,
                    Padding = new Thickness(10, 15),
                    Margin = new Thickness(0, 0, 0, 1),
                    Content = notificationText
                }
            };
            topNotificationGrid.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleNotification");

            var topNotificationStackLayout = new StackLayout
            {
                Spacing = 0,
                Children = { notificationView, topNotificationGrid }
            };

            var passwordLabel = new Label
            {
                FontAttributes = FontAttributes.Bold
            };
            passwordLabel.SetBinding(Label.TextProperty, "PasswordLabelText");

            var passwordEntry = new LoginEntry
            {
                IsPassword = true
            };

            passwordEntry.SetBinding(Entry.PlaceholderProperty, "PasswordPlaceholder");
            passwordEntry.SetBinding(Entry.PlaceholderColorProperty, "PasswordPlaceholderColor");
            passwordEntry.SetBinding(Entry.TextProperty, "Password");
            passwordEntry.SetBinding(Entry.TextColorProperty, "PasswordColor");

            // A padding of 1 over a Divider background on a one-cell star grid draws a 1-unit
            // border around the entry on every side. The new and repeat password fields use the
            // same pattern.
            var passwordEntryGrid = new Grid
            {
                BackgroundColor = Colors.Divider,
                Padding = 1,
                RowDefinitions =
                {
                    new RowDefinition
                    {
                        Height = new GridLength(1, GridUnitType.Star)
                    },
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition
                    {
                        Width = new GridLength(1, GridUnitType.Star)
                    }
                }
            };

            passwordEntryGrid.Add(passwordEntry, 0, 0);

            var newPasswordLabel = new Label
            {
                FontAttributes = FontAttributes.Bold
            };

            newPasswordLabel.SetBinding(Label.TextProperty, "NewPasswordLabelText");

            // The three rule rows are built the same way. Each is an 18x18 icon beside a label
            // that truncates at the end, so long rule text stays on one line in its fixed-height
            // grid row.
            var securityRule1IconSource = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 18,
                WidthRequest = 18,
                Aspect = Aspect.AspectFit
            };
            securityRule1IconSource.SetBinding(Image.SourceProperty, "SecurityRule1IconSource");

            var securityRule1Label = new Label
            {
                FontSize = 14,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            securityRule1Label.SetBinding(Label.TextProperty, "SecurityRule1LabelText");

            var securityRuleItem1Layout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 5
            };
            securityRuleItem1Layout.Children.Add(securityRule1IconSource);
            securityRuleItem1Layout.Children.Add(securityRule1Label);

            var securityRule2IconSource = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 18,
                WidthRequest = 18,
                Aspect = Aspect.AspectFit
            };
            securityRule2IconSource.SetBinding(Image.SourceProperty, "SecurityRule2IconSource");

            var securityRule2Label = new Label
            {
                FontSize = 14,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            securityRule2Label.SetBinding(Label.TextProperty, "SecurityRule2LabelText");

            var securityRuleItem2Layout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 5
            };
            securityRuleItem2Layout.Children.Add(securityRule2IconSource);
            securityRuleItem2Layout.Children.Add(securityRule2Label);

            var securityRule3IconSource = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 18,
                WidthRequest = 18,
                Aspect = Aspect.AspectFit
            };
            securityRule3IconSource.SetBinding(Image.SourceProperty, "SecurityRule3IconSource");

            var securityRule3Label = new Label
            {
                FontSize = 14,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            securityRule3Label.SetBinding(Label.TextProperty, "SecurityRule3LabelText");

            // Only the third rule row has a 10-unit bottom margin. This separates the rules from
            // the new-password field, and it is why that grid row is 28 high: 18 for the row plus
            // 10 for the margin.
            var securityRuleItem3Layout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 5,
                Margin = new Thickness(0, 0, 0, 10)
            };
            securityRuleItem3Layout.Children.Add(securityRule3IconSource);
            securityRuleItem3Layout.Children.Add(securityRule3Label);

            var newPasswordEntry = new LoginEntry
            {
                IsPassword = true
            };

            newPasswordEntry.SetBinding(Entry.PlaceholderProperty, "NewPasswordPlaceholder");
            newPasswordEntry.SetBinding(Entry.PlaceholderColorProperty, "NewPasswordPlaceholderColor");
            newPasswordEntry.SetBinding(Entry.TextProperty, "NewPassword");
            newPasswordEntry.SetBinding(Entry.TextColorProperty, "NewPasswordColor");

            var newPasswordEntryGrid = new Grid
            {
                BackgroundColor = Colors.Divider,
                Padding = 1,
                RowDefinitions =
                {
                    new RowDefinition
                    {
                        Height = new GridLength(1, GridUnitType.Star)
                    },
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition
                    {
                        Width = new GridLength(1, GridUnitType.Star)
                    }
                }
            };

            newPasswordEntryGrid.Add(newPasswordEntry, 0, 0);

            var repeatPasswordEntry = new LoginEntry
            {
                IsPassword = true
            };

            repeatPasswordEntry.SetBinding(Entry.PlaceholderProperty, "RepeatPasswordPlaceholder");
            repeatPasswordEntry.SetBinding(Entry.PlaceholderColorProperty, "RepeatPasswordPlaceholderColor");
            repeatPasswordEntry.SetBinding(Entry.TextProperty, "RepeatPassword");
            repeatPasswordEntry.SetBinding(Entry.TextColorProperty, "RepeatPasswordColor");

            var repeatPasswordEntryGrid = new Grid
            {
                BackgroundColor = Colors.Divider,
                Padding = 1,
                RowDefinitions =
                {
                    new RowDefinition
                    {
                        Height = new GridLength(1, GridUnitType.Star)
                    },
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition
                    {
                        Width = new GridLength(1, GridUnitType.Star)
                    }
                }
            };

            repeatPasswordEntryGrid.Add(repeatPasswordEntry, 0, 0);

            // Only IsEnabled and the text are bound on the button itself. No command is bound on
            // it.
            var sendButton = new Controls.LkwButton 
            { 
                HeightRequest = 40,
                Margin = new Thickness(0, 10, 0, 10)
            };

            sendButton.SetBinding(Controls.KewlButton.IsEnabledProperty, "IsSendButtonEnabled");
            sendButton.SetBinding(Controls.KewlButton.TextProperty, "SendButtonText");

            var sendButtonStackLayout = new StackLayout();
            sendButtonStackLayout.Children.Add(sendButton);

            // The send command is on a tap recognizer attached to the stack that wraps the button.
            // If the command property is renamed, this binding must change too.
            var sendButtonTapGestureRecognizer = new TapGestureRecognizer();

            sendButtonTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "SendButtonCommand");
            sendButtonStackLayout.GestureRecognizers.Add(sendButtonTapGestureRecognizer);

            // Rows by index: 0 current-password label, 1 its field, 2 empty, 3 new-password label,
            // 4 to 6 the rules, 7 new password, 8 repeat password, 9 send button. Row 2 is 0 high
            // and has no child, but RowSpacing still applies on both sides of it. The gap between
            // the current-password field and the new-password label is therefore 10 + 0 + 10 = 20
            // instead of 10.
            var mainContentGrid = new Grid
            { 
                RowSpacing = 10,
                Margin = new Thickness(10, 15),
                RowDefinitions =
                {
                    new RowDefinition { Height = 20 },
                    new RowDefinition { Height = 40 },
                    new RowDefinition { Height = 0 },
                    new RowDefinition { Height = 20 },
                    new RowDefinition { Height = 18 },  // Rule 1
                    new RowDefinition { Height = 18 },  // Rule 2
                    new RowDefinition { Height = 28 },  // Rule 3
                    new RowDefinition { Height = 40 },
                    new RowDefinition { Height = 40 },
                    new RowDefinition { Height = GridLength.Star },
                }
            };

            // In each Add call the first number is the column and the second is the row, so every
            // child sits in the single column 0.
            mainContentGrid.Add(passwordLabel, 0, 0);
            mainContentGrid.Add(passwordEntryGrid, 0, 1);
            mainContentGrid.Add(newPasswordLabel, 0, 3);
            mainContentGrid.Add(securityRuleItem1Layout, 0, 4);
            mainContentGrid.Add(securityRuleItem2Layout, 0, 5);
            mainContentGrid.Add(securityRuleItem3Layout, 0, 6);
            mainContentGrid.Add(newPasswordEntryGrid, 0, 7);
            mainContentGrid.Add(repeatPasswordEntryGrid, 0, 8);
            mainContentGrid.Add(sendButtonStackLayout, 0, 9);

            // The form starts invisible, and nothing in this class sets it visible. It stays
            // hidden until the holder of _content, which is the page model handed it below,
            // changes IsVisible.
            _content = new StackLayout
            {
                Spacing = 0,
                Children = { topNotificationStackLayout, mainContentGrid },
                IsVisible = false
            };

            // The scroll view lets the fixed-height rows and the banner scroll when together they
            // are taller than the page.
            var scrollView = new ScrollView
            { 
                Content = _content
            };

            var mainGrid = new Grid();
            mainGrid.Add(scrollView);

            GetAppSurvey(mainGrid);
            Content = mainGrid;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The handoff happens only when the binding context is a GpmChangePasswordPageModel.
            // For null or any other type the form is never handed over and stays hidden. Each
            // change to a matching model hands the same stack to the new model.
            if (BindingContext is PageModels.Gpm.GpmChangePasswordPageModel viewModel)
                viewModel.Content = _content; 
        }
    }
}
