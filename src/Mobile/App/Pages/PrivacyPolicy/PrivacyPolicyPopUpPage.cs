/*
 * Shows a popup with a coloured header, a WebView of further privacy information and an OK button,
 * all bound to a PrivacyPolicyPopUpPageModel. The header's close button and the OK button are both
 * bound to OkCommand, so either way out runs the same model action. The hardware back button is
 * consumed, which leaves those two buttons as the only ways out this page offers.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.PrivacyPolicy;

namespace GalroVex.Mobile.App.Pages.PrivacyPolicy;

public class PrivacyPolicyPopUpPage : TemplatedPopupBasePage
{
    public PrivacyPolicyPopUpPage() 
    {
        var labelTitle = new Label
                         {
                             Margin = new Thickness(20, 0, 0, 0),
                             TextColor = Colors.White,
                             FontAttributes = FontAttributes.Bold,
                             FontSize = 17,
                             VerticalOptions = LayoutOptions.Center
                         };
        // The title takes the Star column, so it uses the header width left after the separator
        // and close-button columns.
        labelTitle.SetBinding(Label.TextProperty, nameof(PrivacyPolicyPopUpPageModel.Title));

        var closeButton = new Button
                          {
                              ImageSource = "header_close",
                              HorizontalOptions = LayoutOptions.End,
                              WidthRequest = 50,
                              HeightRequest = 50,
                          };
        
        // Bound to OkCommand rather than to a separate close command, so closing from the header
        // behaves the same as confirming with OK.
        closeButton.SetBinding(Button.CommandProperty, nameof(PrivacyPolicyPopUpPageModel.OkCommand));

        // Placed in an Auto column, this 0.5-wide white box draws a thin vertical rule between the
        // title and the close icon, stretching to the header row's height.
        var forSeparatorHorizontalBoxView = new BoxView
                                                 {
                                                     WidthRequest = 0.5,                                                     
                                                     BackgroundColor = Colors.White
                                                 };

        var headerGrid = new Grid
                         {
                             BackgroundColor = Colors.Primary,
                             ColumnDefinitions =
                             {
                                 new ColumnDefinition(GridLength.Star),
                                 new ColumnDefinition(GridLength.Auto),
                                 new ColumnDefinition(GridLength.Auto)
                             }
                         };

        headerGrid.Add(labelTitle, 0, 0);
        headerGrid.Add(forSeparatorHorizontalBoxView, 1, 0);
        headerGrid.Add(closeButton, 2, 0);
        
        // Sits in the overlay's Star row, so it gets whatever height the header, divider and OK
        // rows leave.
        var webViewSurvey = new Microsoft.Maui.Controls.WebView
                            {
                                Margin = 10,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                            };
        
        webViewSurvey.SetBinding(Microsoft.Maui.Controls.WebView.SourceProperty, nameof(PrivacyPolicyPopUpPageModel.PrivacyPolicyFurtherInfoHtmlSource));
        
        var separatorLine = new BoxView
        {
            HeightRequest = 1,
            BackgroundColor = Colors.Divider,
        };

        // HorizontalOptions End with a fixed 120 width keeps the OK button at the right edge of
        // its Auto row instead of spanning the full card width.
        var okButton = new Button
                       {
                           WidthRequest = 120,
                           Margin = 10,
                           HorizontalOptions = LayoutOptions.End,
                           BackgroundColor = Colors.Primary
                       };

        okButton.SetBinding(Button.TextProperty, nameof(PrivacyPolicyPopUpPageModel.OkText));
        okButton.SetBinding(Button.CommandProperty, nameof(PrivacyPolicyPopUpPageModel.OkCommand));

        // From top to bottom the rows hold the header, the WebView (Star), a 1-unit divider and
        // the OK button, and the 20-unit side margins inset the white card from the popup's edges.
        var overlayContentGrid = new Grid
                                {
                                    RowDefinitions =
                                    {
                                        new RowDefinition(GridLength.Auto),
                                        new RowDefinition(GridLength.Star),
                                        new RowDefinition(new GridLength(1)),
                                        new RowDefinition(GridLength.Auto)
                                    },
                                    BackgroundColor = Colors.White,
                                    Margin = new Thickness(20, 5, 20, 5)
                                };

        overlayContentGrid.Add(headerGrid, 0, 0);
        overlayContentGrid.Add(webViewSurvey, 0, 1);
        overlayContentGrid.Add(separatorLine, 0, 2);
        overlayContentGrid.Add(okButton, 0, 3);

        Content = overlayContentGrid;
    }
    
    /// <summary>
    /// Returning true marks the back press as handled, so the hardware back button does not close
    /// the popup and the user must tap close or OK.
    /// </summary>
    protected override bool OnBackButtonPressed() => true;
}
