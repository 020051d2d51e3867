/*
 * Builds a modal popup entirely in code, with three parts: a header with a bound title and a close
 * icon, a body with bound content text and a bulleted list of four document labels, and a footer
 * with a bound OK button. Every label and both buttons read their values through binding paths on
 * the page's BindingContext, and both buttons run the same OkCommand. The four string properties
 * raise change notifications only when the value actually changes. The hardware back button is
 * swallowed, so dismissal is left to the bound buttons.
 */
using System;
using GalroVex.Mobile.App.Pages;
using GalroVex.Mobile.App.Helpers;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Pages.Gpm
{
    /// <summary>
    /// All layout is built once in the constructor and assigned to Content; the other members are
    /// the bindable strings and two small overrides or helpers.
    /// </summary>
    public class GpmDocumentsInfoPopUpPage : TemplatedPopupBasePage
    {
        /// <summary>
        /// Ordinal comparison means a change in letter case alone still counts as a new value and
        /// fires a notification, while an equal string (null to null included) returns early
        /// without raising PropertyChanged.
        /// </summary>
        public string Passport
        {
            get => passport;

            set
            {
                if (string.Equals(passport, value, StringComparison.Ordinal))
                    return;

                passport = value;
                // With no argument, OnPropertyChanged takes the caller's name, here Passport, as
                // the property name through CallerMemberName.
                OnPropertyChanged();
            }
        }
        string passport;

        public string IdentityCard
        {
            get => identityCard;

            set
            {
                if (string.Equals(identityCard, value, StringComparison.Ordinal))
                    return;

                identityCard = value;
                OnPropertyChanged();
            }
        }
        string identityCard;

        public string DrivingLicense
        {
            get => drivingLicense;

            set
            {
                if (string.Equals(drivingLicense, value, StringComparison.Ordinal))
                    return;

                drivingLicense = value;
                OnPropertyChanged();
            }
        }
        string drivingLicense;

        /// <summary>
        /// Uses the same guarded notification pattern as Passport: an ordinal equality check first,
        /// then the assignment and a notification named after the property.
        /// </summary>
        public string QuavilorDidKarte
        {
            get => quavilorDidKarte;

            set
            {
                if (string.Equals(quavilorDidKarte, value, StringComparison.Ordinal))
                    return;

                quavilorDidKarte = value;
                OnPropertyChanged();
            }
        }
        string quavilorDidKarte;

        public GpmDocumentsInfoPopUpPage() : base()
        {
            // The title takes the header's leftover width (StartAndExpand) and truncates long text
            // at the end rather than wrapping, so the header stays 40 units tall.
            var label = new Label
            {
                HeightRequest = 40,
                Margin = new Thickness(20, 0),
                TextColor = Colors.White,
                FontAttributes = FontAttributes.Bold,
                FontSize = 17,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            label.SetBinding(Label.TextProperty, "Title");

            // A 0.5-wide white vertical rule between the title and the close icon; inside the
            // horizontal stack its height follows the row.
            var divider = new BoxView
            {
                WidthRequest = 0.5,
                BackgroundColor = Colors.White
            };

            // An icon-only close button bound to the same OkCommand as the footer button, so both
            // controls trigger the same action.
            var okButton = new Button
            {
                ImageSource = "header_close",
                HorizontalOptions = LayoutOptions.End,
                WidthRequest = 50,
                HeightRequest = 50
            };
            okButton.SetBinding(Button.CommandProperty, "OkCommand");

            // Spacing 3 puts a 3-unit gap between the title, the rule and the close button.
            var quavilorStack = new StackLayout
            {
                BackgroundColor = Colors.Primary,
                Orientation = StackOrientation.Horizontal,
                Spacing = 3,
                Children = { label, divider, okButton }
            };

            var contentLabel = new Label
            {
                Margin = 10
            };
            contentLabel.SetBinding(Label.TextProperty, "Content");

            // Four auto rows, one per document; column 0 is fixed at 20 units for the bullet and
            // column 1 sizes to the label text. The bottom padding of 20 separates the list from
            // the dividers below it.
            var passportGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 20),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 20 },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };

            var passportLabel = new Label
            {
                Margin = new Thickness(4, 0, 10, 0),
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            };
            passportLabel.SetBinding(Label.TextProperty, "Passport");

            var identityLabel = new Label
            {
                Margin = new Thickness(4, 0, 10, 0),
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            };
            identityLabel.SetBinding(Label.TextProperty, "IdentityCard");

            var drivingLabel = new Label
            {
                Margin = new Thickness(4, 0, 10, 0),
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            };
            drivingLabel.SetBinding(Label.TextProperty, "DrivingLicense");

            var didKarteLabel = new Label
            {
                Margin = new Thickness(4, 0, 10, 0),
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            };
            didKarteLabel.SetBinding(Label.TextProperty, "SamsungDidKarte");

            // Grid.Add takes column then row, so bullets go in column 0 and labels in column 1,
            // one pair per row from 0 to 3. GetBulletIcon is called once per row because each cell
            // needs its own Image.
            passportGrid.Add(GetBulletIcon(), 0, 0);
            passportGrid.Add(passportLabel, 1, 0);
            passportGrid.Add(GetBulletIcon(), 0, 1);
            passportGrid.Add(identityLabel, 1, 1);
            passportGrid.Add(GetBulletIcon(), 0, 2);
            passportGrid.Add(drivingLabel, 1, 2);
            passportGrid.Add(GetBulletIcon(), 0, 3);
            passportGrid.Add(didKarteLabel, 1, 3);

            var passportStack = new StackLayout
            {
                BackgroundColor = Colors.Info,
                Spacing = 0,
                Children = { contentLabel, passportGrid }
            };

            // This divider and the next each have height 1; stacked with spacing 0 they form a
            // 2-unit line between the body and the footer.
            var seprator = new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = Colors.Divider
            };

            var didKarteSeprator = new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = Colors.Divider
            };

            var didKarteStack = new StackLayout
            {
                Spacing = 0,
                Children = { passportStack, seprator, didKarteSeprator }
            };

            // EndAndExpand pushes the button to the right end of the horizontal footer stack, and
            // the right margin of 10 keeps it off the edge.
            var okCloseButton = new Button
            {
                Margin = new Thickness(0, 10, 10, 10),
                WidthRequest = 80,
                HeightRequest = 40,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            okCloseButton.SetBinding(Button.TextProperty, "OkText");
            okCloseButton.SetBinding(Button.CommandProperty, "OkCommand");

            var okCloseStack = new StackLayout
            {
                BackgroundColor = Colors.MenuBackground,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children = { okCloseButton }
            };

            // Header, body and footer sit in three auto-height rows of a single star column that
            // fills the width; VerticalOptions Center keeps the card vertically centred inside a
            // 20-unit margin.
            var grid = new Grid
            {
                Margin = 20,
                Padding = 5,
                VerticalOptions = LayoutOptions.Center,
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star)
                }
            };

            // All three parts go in column 0, in rows 0 to 2 from top to bottom.
            grid.Add(quavilorStack, 0, 0);
            grid.Add(didKarteStack, 0, 1);
            grid.Add(okCloseStack, 0, 2);

            Content = grid;
        }

        /// <summary>
        /// Returning true marks the back press as handled, so the platform's default back
        /// navigation does not run and the popup stays open.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }

        /// <summary>
        /// Returns a fresh Image on every call, because a view can belong to only one parent and so
        /// one instance cannot fill several grid cells.
        /// </summary>
        private Image GetBulletIcon()
        {
            return new Image
            {
                Source = new FileImageSource { File = "bullet.png" },
                Margin = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center
            };
        }
    }
}
