/*
 * Builds the terms-of-use screen, with a WebView showing the model's terms HTML, a one-unit
 * divider and a footer with decline and accept actions, all bound to a TermsOfUsePageModel. The
 * model can hide the whole footer through IsVisibleFooter, leaving only the terms to read. Unlike
 * the privacy policy page, there is no checkbox step, because the accept button's own command
 * binding runs the model's accept action directly.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.PrivacyPolicy;

namespace GalroVex.Mobile.App.Pages.PrivacyPolicy;

public class TermsOfUsePage : TemplatedBasePage
{
    public TermsOfUsePage()
    {
        BackgroundColor = Colors.White;

        var webViewTermsOfUse = new Microsoft.Maui.Controls.WebView
                                {
                                    Margin = 10,
                                    VerticalOptions = LayoutOptions.FillAndExpand,
                                };
        
        // The bound terms HTML fills the Star row above the divider, so long text scrolls inside
        // the WebView rather than pushing the footer down.
        webViewTermsOfUse.SetBinding(Microsoft.Maui.Controls.WebView.SourceProperty, nameof(TermsOfUsePageModel.TermsHtmlSource));

        var separatorLine = new BoxView
                            {
                                HeightRequest = 1,
                                BackgroundColor = Colors.Divider,
                            };

        var buttonAccept = new Button
                           {
                               WidthRequest = 120,
                               VerticalOptions = LayoutOptions.Center
                           };

        buttonAccept.SetBinding(Button.TextProperty, nameof(TermsOfUsePageModel.AcceptText));
        // The command is bound on the button itself, so a tap runs AcceptCommand with nothing on
        // this page gating it.
        buttonAccept.SetBinding(Button.CommandProperty, nameof(TermsOfUsePageModel.AcceptCommand));

        var labelDoNotAccept = new Label
                               {
                                   BackgroundColor = Colors.BackgroundDark,
                                   FontAttributes = FontAttributes.Bold,
                                   TextColor = Colors.Primary
                               };

        labelDoNotAccept.SetBinding(Label.TextProperty, nameof(TermsOfUsePageModel.DoNotAcceptText));

        // The decline action is a label wrapped in a stack with a tap recognizer, so the tap
        // target is the stack around the bold text, not a button.
        var cancelStack = new VerticalStackLayout
                          {
                              Children =
                              {
                                  labelDoNotAccept
                              },
                              VerticalOptions = LayoutOptions.Center
                          };
        
        var tapGestureRecognizerButtonCancel = new TapGestureRecognizer();
        tapGestureRecognizerButtonCancel.SetBinding(TapGestureRecognizer.CommandProperty, nameof(TermsOfUsePageModel.DoNotAcceptCommand));
        cancelStack.GestureRecognizers.Add(tapGestureRecognizerButtonCancel);

        // Column 0 is a Star column that gets no child, so it absorbs the spare width and pushes
        // the decline label and accept button against the right edge.
        var footerGrid = new Grid
                         {
                             ColumnSpacing = 10,
                             BackgroundColor = Colors.BackgroundDark,
                             Padding = new Thickness(10),
                             ColumnDefinitions =
                             {
                                 new ColumnDefinition(GridLength.Star),
                                 new ColumnDefinition(GridLength.Auto),
                                 new ColumnDefinition(GridLength.Auto)
                             }
                         };

        // Hiding the footer removes decline and accept together, so the model decides whether the
        // page asks for a decision at all.
        footerGrid.SetBinding(IsVisibleProperty, nameof(TermsOfUsePageModel.IsVisibleFooter));

        footerGrid.Add(cancelStack, 1, 0);
        footerGrid.Add(buttonAccept, 2, 0);

        var contentGrid = new Grid
                          {
                              RowDefinitions =
                              {
                                  new RowDefinition(GridLength.Star),
                                  new RowDefinition(new GridLength(1)),
                                  new RowDefinition(GridLength.Auto)
                              }
                          };

        contentGrid.Add(webViewTermsOfUse, 0, 0);
        contentGrid.Add(separatorLine, 0, 1);
        contentGrid.Add(footerGrid, 0, 2);

        var grid = new Grid
                   {
                       Children =
                       {
                           contentGrid,
                       }
                   };
        
        // As on the privacy policy page, GetAppSurvey receives the root grid before it is assigned
        // as Content.
        GetAppSurvey(grid);

        Content = grid;
    }
}
