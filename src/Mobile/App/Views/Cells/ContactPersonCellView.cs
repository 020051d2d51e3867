/*
 * Builds a list cell that shows one contact person as a bordered card: a colored bar down the left
 * edge, the name, phone, fax and email lines, and a row of three image buttons. Every value and
 * command comes from bindings on the cell's binding context. That context has to expose FullName,
 * the three *Info texts, the three Has* flags, the three commands and RelationInfo. A missing
 * phone or email hides both its text line and its matching button, while the fax line has no
 * button.
 */
using Microsoft.Maui.Controls;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Views.Cells;

namespace GalroVex.Mobile.App.Views.Cells
{
    public class ContactPersonCellView : ViewCell
    {
        public ContactPersonCellView ()
        {
            // Sets a fixed cell height of 170; the content rows below are Auto-sized, so hidden
            // lines collapse inside the card rather than changing this height.
            base.Height = 170;

            // Column 0 is 4 wide to hold the color bar, and column 1 takes the rest for the text
            // and buttons, with one item per Auto row.
            var grid = new Grid
            {
                BackgroundColor = Colors.White,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
		            new RowDefinition { Height = GridLength.Auto},
		            new RowDefinition { Height = GridLength.Auto},
		            new RowDefinition { Height = GridLength.Auto },
		            new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 4 },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            var colorBar = new BoxView
            {
                WidthRequest = 4,
                BackgroundColor = Colors.HamburgerBackground
            };

            grid.Add(colorBar, 0, 0);
            // Spanning all five rows keeps the bar running the full height of the card even when
            // middle rows collapse.
            grid.SetRowSpan(colorBar,5);

            var contactPersonNameLabel = new Label
            {
                TextColor = Colors.Primary,
                BackgroundColor = Colors.White,
                Padding = new Thickness(5,0,0,0),
                FontSize = 18,
            };

            contactPersonNameLabel.SetBinding(Label.TextProperty, "FullName");
            grid.Add(contactPersonNameLabel, 1, 0);

            var phoneNumberLabel = new Label
            {
                BackgroundColor = Colors.White,
                Padding = new Thickness(5,0,0,0)
            };

            phoneNumberLabel.SetBinding(Label.TextProperty, "PhoneNumberInfo");
            // Shown only when HasPhoneNumber is true; the call button below binds to the same
            // flag, so the line and the button appear together.
            phoneNumberLabel.SetBinding(VisualElement.IsVisibleProperty, "HasPhoneNumber");
            grid.Add(phoneNumberLabel, 1, 1);

            var faxNumberLabel = new Label
            {
                BackgroundColor = Colors.White,
                Padding = new Thickness(5,0,0,0)
            };

            faxNumberLabel.SetBinding(Label.TextProperty, "FaxNumberInfo");
            faxNumberLabel.SetBinding(VisualElement.IsVisibleProperty, "HasFaxNumber");
            grid.Add(faxNumberLabel, 1, 2);

            var emailLabel = new Label
            {
                BackgroundColor = Colors.White,
                Padding = new Thickness(5,0,0,0)
            };

            emailLabel.SetBinding(Label.TextProperty, "EmailAddressInfo");
            emailLabel.SetBinding(VisualElement.IsVisibleProperty, "HasEmailAddress");
            grid.Add(emailLabel, 1, 3);

            var callImageButton = new ImageButton
            {
                Source = "btn_phone",
                BackgroundColor = Colors.Primary,
                WidthRequest = 45,
                HeightRequest = 45
            };

            // The command is bound without a parameter, so it has to work from the bound contact
            // itself.
            callImageButton.SetBinding(ImageButton.CommandProperty, "CallContactPersonCommand");
            callImageButton.SetBinding(VisualElement.IsVisibleProperty, "HasPhoneNumber");

            var emailSendImageButton = new ImageButton
            {
                Source = "btn_mail",
                BackgroundColor = Colors.Primary,
                WidthRequest = 45,
                HeightRequest = 45
            };

            emailSendImageButton.SetBinding(ImageButton.CommandProperty, "MailContactPersonCommand");
            emailSendImageButton.SetBinding(VisualElement.IsVisibleProperty, "HasEmailAddress");

            var saveImageButton = new ImageButton
            {
                Source = "btn_download",
                BackgroundColor = Colors.Primary,
                WidthRequest = 45,
                HeightRequest = 45,
                Padding = 12 
            };

            // Unlike the call and mail buttons, the save button has no visibility binding and is
            // shown for every contact; RelationInfo is passed to the command as its parameter.
            saveImageButton.SetBinding(ImageButton.CommandProperty, "SaveContactPersonCommand");
            saveImageButton.SetBinding(ImageButton.CommandParameterProperty, "RelationInfo");

            var buttonStackLayout = new HorizontalStackLayout
            {
                BackgroundColor = Colors.White,
                Children =
                {
                    callImageButton,
                    emailSendImageButton,
                    saveImageButton
                },
                Spacing = 10,
                Padding = 5
            };

            grid.Add(buttonStackLayout, 1, 4);

            // Wrapping the card in a Divider-colored grid with padding 1 on top, right and bottom
            // draws a thin border on those sides. The left padding is 0 so the color bar meets the
            // edge, and the margin of 10 spaces the cards apart.
            var actualGrid = new Grid
            {
                BackgroundColor = Colors.Divider,
                Padding = new Thickness(0,1,1,1),
                Margin = 10,
                Children = { grid }
            };

            View = actualGrid;
        }
    }
}
