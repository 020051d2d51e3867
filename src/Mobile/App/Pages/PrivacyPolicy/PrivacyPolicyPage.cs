/*
 * Builds the privacy policy screen in code, with every visible text and action bound to a
 * PrivacyPolicyPageModel that arrives later as the binding context. The policy HTML fills a
 * WebView above a one-unit divider and a footer. The footer holds a tappable checkbox, a "do not
 * accept" label the model can hide, and an accept button. Acceptance flows one way: tapping the
 * checkbox runs the model's checked command, and the model's IsPrivacyPolicyAccepted value then
 * drives both the checkmark image and whether the accept button is enabled. Navigation inside the
 * WebView is handed to the model once a matching binding context is set.
 */
using GalroVex.Mobile.App.Controls;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.PrivacyPolicy;
using GalroVex.Mobile.App.Views.CustomViews;

namespace GalroVex.Mobile.App.Pages.PrivacyPolicy;

public class PrivacyPolicyPage : TemplatedBasePage
{
    /// <summary>
    /// Kept as a field, unlike the other views, because OnBindingContextChanged must reach it after
    /// construction to attach the model's navigation handler.
    /// </summary>
    private Microsoft.Maui.Controls.WebView webViewPrivacyPolicy;
    
    public PrivacyPolicyPage()
    {
        BackgroundColor = Colors.White;

        webViewPrivacyPolicy = new Microsoft.Maui.Controls.WebView
        {
            Margin = 10,
            VerticalOptions = LayoutOptions.FillAndExpand,
        };

        // The nameof paths have no explicit source, so they resolve against whatever
        // BindingContext the page later receives, while nameof still checks at compile time that
        // each property exists on PrivacyPolicyPageModel.
        webViewPrivacyPolicy.SetBinding(Microsoft.Maui.Controls.WebView.SourceProperty, nameof(PrivacyPolicyPageModel.PrivacyPolicyHtmlSource));

        var checkBoxView = new CheckBoxView
                           {
                               Padding = 0,
                               CheckBoxLabel =
                               {
                                   FontSize = 13.5
                               }
                           };

        checkBoxView.CheckBoxLabel.SetBinding(Label.TextProperty, nameof(PrivacyPolicyPageModel.ReadAndAcceptPrivacyPolicyText));
        // The checkmark image is visible only while the model reports acceptance, so the box's
        // look is entirely model-driven and changes only if the checked command updates
        // IsPrivacyPolicyAccepted.
        checkBoxView.CheckBoxImage.SetBinding(IsVisibleProperty, nameof(PrivacyPolicyPageModel.IsPrivacyPolicyAccepted));
        
        var tapGestureRecognizerCheckBoxView = new TapGestureRecognizer();
        // The recognizer is attached to the whole CheckBoxView, so tapping the label text triggers
        // the command as well as tapping the box.
        tapGestureRecognizerCheckBoxView.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PrivacyPolicyPageModel.PrivacyPolicyCheckedCommand));
        checkBoxView.GestureRecognizers.Add(tapGestureRecognizerCheckBoxView);

        var separatorLine = new BoxView
                            {
                                HeightRequest = 1,
                                BackgroundColor = Colors.Divider,
                            };

        var buttonAccept = new LkwButton
        {
            WidthRequest = 100,
            FontSize = 14
        };

        buttonAccept.SetBinding(KewlButton.TextProperty, nameof(PrivacyPolicyPageModel.AcceptText));
        // Enabled state tracks the same acceptance flag as the checkmark, so the button becomes
        // enabled only after the checkbox command has set that flag true.
        buttonAccept.SetBinding(KewlButton.IsEnabledProperty, nameof(PrivacyPolicyPageModel.IsPrivacyPolicyAccepted));

        var acceptStack = new VerticalStackLayout
                          {
                              Children =
                              {
                                  buttonAccept
                              }
                          };

        // AcceptCommand is bound on a tap recognizer attached to the wrapping stack rather than on
        // the button's own command.
        var tapGestureRecognizerButtonAccept = new TapGestureRecognizer();
        tapGestureRecognizerButtonAccept.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PrivacyPolicyPageModel.AcceptCommand));
        acceptStack.GestureRecognizers.Add(tapGestureRecognizerButtonAccept);
        
        var labelDoNotAccept = new Label
                               {
                                  BackgroundColor = Colors.BackgroundDark,
                                  FontAttributes = FontAttributes.Bold,
                                  TextColor = Colors.Primary,
                                  FontSize = 14
                               };

        labelDoNotAccept.SetBinding(Label.TextProperty, nameof(PrivacyPolicyPageModel.DoNotAcceptText));
        
        var cancelStack = new VerticalStackLayout
                          {
                              Children =
                              {
                                  labelDoNotAccept
                              },
                              VerticalOptions = LayoutOptions.Center
                          };

        cancelStack.SetBinding(IsVisibleProperty, nameof(PrivacyPolicyPageModel.IsVisibleCancelButton));

        var tapGestureRecognizerButtonCancel = new TapGestureRecognizer();
        tapGestureRecognizerButtonCancel.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PrivacyPolicyPageModel.DoNotAcceptCommand));
        cancelStack.GestureRecognizers.Add(tapGestureRecognizerButtonCancel);

        // Column 0 is Star, so the checkbox gets whatever width remains after the cancel and
        // accept columns take their content size.
        var footerGrid = new Grid
                         {
                             ColumnSpacing = 10,
                             BackgroundColor = Colors.BackgroundDark,
                             Padding = new Thickness(0, 10, 5, 10),
                             ColumnDefinitions =
                             {
                                 new ColumnDefinition(GridLength.Star),
                                 new ColumnDefinition(GridLength.Auto),
                                 new ColumnDefinition(GridLength.Auto)
                             }
                         };

        footerGrid.Add(checkBoxView, 0, 0);
        footerGrid.Add(cancelStack, 1, 0);
        footerGrid.Add(acceptStack, 2, 0);

        // The WebView row takes all leftover height, the separator row is exactly 1 unit and the
        // footer row takes its natural height, which keeps the footer at the bottom of the page.
        var contentGrid = new Grid
                          {
                              RowDefinitions =
                              {
                                  new RowDefinition(GridLength.Star),
                                  new RowDefinition(new GridLength(1)),
                                  new RowDefinition(GridLength.Auto)
                              }
                          };

        contentGrid.Add(webViewPrivacyPolicy, 0, 0);
        contentGrid.Add(separatorLine, 0, 1);
        contentGrid.Add(footerGrid, 0, 2);
        
        var grid = new Grid
                   {
                       Children =
                       {
                           contentGrid
                       }
                   };
        // GetAppSurvey receives the root grid that wraps contentGrid before that grid becomes the
        // page content.
        GetAppSurvey(grid);

        Content = grid;
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // Only a PrivacyPolicyPageModel context gets the Navigating handler, and it is added on
        // every change to such a context; any other context leaves navigation without the model's
        // handler.
        if (BindingContext is PrivacyPolicyPageModel pageModel)
        {
            webViewPrivacyPolicy.Navigating +=  pageModel.WebOnNavigating;
        }
    }
}
