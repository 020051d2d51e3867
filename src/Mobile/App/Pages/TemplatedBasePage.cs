/*
 * Base content page that applies the SupportViewTemplate control template and binds Impersonate,
 * ImpersonateTappedCommand, TopHorizontalLineVisible and Title to properties of the same names on
 * the binding context. It also builds a feedback button grid pinned to the right edge. Derived
 * pages place that grid in their own layout with GetAppSurvey. OnAppearing then shows or hides it
 * from App.AppSurveyResponse, and passes the page's navigation objects to App and to a
 * BasePageModel context. Tapping the button pushes AppSurveyPageModel and hides the button.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels;
using GalroVex.Mobile.App.Templates;
using GalroVex.Mobile.App.PageModels.Transports;

namespace GalroVex.Mobile.App.Pages;

public class TemplatedBasePage : ContentPage
{
    #region Properties
    /// <summary>
    /// Created for every page, popups included, so OnAppearing can set IsVisible without a null
    /// check; it only gets children when CreateFeedbackLayout runs.
    /// </summary>
    private Grid _gridFeedbackButtonRight;
    public static readonly BindableProperty ImpersonateProperty = BindableProperty.Create(nameof(Impersonate),
      typeof(bool), typeof(bool), false, BindingMode.OneWay);
    public bool Impersonate => (bool)GetValue(ImpersonateProperty);

    public static readonly BindableProperty ImpersonateTappedCommandProperty = BindableProperty.Create(nameof(ImpersonateTappedCommand),
typeof(Command), typeof(Command), default(Command), BindingMode.OneWay);
    public Command ImpersonateTappedCommand => (Command)GetValue(ImpersonateTappedCommandProperty);

    public static readonly BindableProperty TopHorizontalLineVisibleProperty = BindableProperty.Create(nameof(TopHorizontalLineVisible),
   typeof(bool), typeof(bool), false, BindingMode.OneWay);
    public bool TopHorizontalLineVisible => (bool)GetValue(TopHorizontalLineVisibleProperty);

    #endregion

    #region Constructor
    public TemplatedBasePage()
    {
        ControlTemplate = new ControlTemplate(typeof(SupportViewTemplate));
        // These are string-path bindings against whatever BindingContext is set later; if the
        // model lacks a property, the value keeps its default (false or null).
        this.SetBinding(ImpersonateProperty, "Impersonate");
        this.SetBinding(ImpersonateTappedCommandProperty, "ImpersonateTappedCommand");
        this.SetBinding(TopHorizontalLineVisibleProperty, "TopHorizontalLineVisible");
        this.SetBinding(TitleProperty, "Title");

        // End alignment puts the button on the right edge, and the 255 top margin drops it that
        // far below the top of its host grid.
        _gridFeedbackButtonRight = new Grid
        {
            HorizontalOptions = LayoutOptions.End,
            RowSpacing = 5,
            Margin = new Thickness(0, 255, 0, 0)
        };

        HideSoftInputOnTapped = true;
        BackgroundColor = Colors.BackgroundDark;

        // Popup pages skip the layout, so for them the grid stays empty and nothing shows even
        // when OnAppearing makes it visible.
        if (!this.IsPopupPage())
        {
            CreateFeedbackLayout();
        }
        this.SetUseSafeArea();
    }
    #endregion

    #region Events, Methods
    protected override void OnAppearing()
    {
        base.OnAppearing();
        if (BindingContext is BasePageModel pageModel)
        {
            // The navigation stack is checked before the modal stack, so a page found in both is
            // wired as ordinary navigation; a null stack counts as empty.
            if (Navigation.NavigationStack?.Count > 0)
            {
                App.Navigation = Navigation;
                pageModel.Navigation = Navigation;
                pageModel.NavigationStack = Navigation.NavigationStack;
            }
            else if (Navigation.ModalStack?.Count > 0)
            {
                App.ModalNavigation = Navigation;
                pageModel.ModalNavigation = Navigation;
                pageModel.ModalNavigationStack = Navigation.ModalStack;
            }
        }
        // A null survey response hides the button as well as an invalid one; it shows only when a
        // response exists and IsValid is true.
        if (App.AppSurveyResponse != null && App.AppSurveyResponse.IsValid)
        {
            _gridFeedbackButtonRight.IsVisible = true;
        }
        else
        {
            _gridFeedbackButtonRight.IsVisible = false;
        }
    }
    /// <summary>
    /// Derived pages call this once their content grid exists; it adds this page's single grid
    /// instance as a child of contentGrid.
    /// </summary>
    public void GetAppSurvey(Grid contentGrid)
    {
        contentGrid.Add(_gridFeedbackButtonRight);
    }

    //I want to have feedback button on all pages
    private void CreateFeedbackLayout()
    {
        // Returns only when a response exists and is invalid; with no response yet, the button is
        // still built, so a later OnAppearing can reveal it.
        if (App.AppSurveyResponse != null && !App.AppSurveyResponse.IsValid)
        {
            return;
        }

        var backgroundImage = new Image
        {
            HeightRequest = 141,
            WidthRequest = 35,
            Source = (ImageSource)"feedback_background"
        };

        var textUpLabel = new Image
        {
            HeightRequest = 75,
            WidthRequest = 20,
            Source = (ImageSource)"feedback_label",
            VerticalOptions = LayoutOptions.End
        };

        var imageArrowLeft = new Image
        {
            HeightRequest = 20,
            WidthRequest = 20,
            Source = (ImageSource)"feedback_arrow_left",
            VerticalOptions = LayoutOptions.Start
        };

        // Two auto-height rows: the label sits in row 0, the arrow in row 1, and the background
        // spans both so it lies behind them.
        _gridFeedbackButtonRight.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
        _gridFeedbackButtonRight.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

        //add images to the grid layout
        _gridFeedbackButtonRight.Add(backgroundImage, 0, 0);
        Grid.SetRowSpan(backgroundImage, 2);
        _gridFeedbackButtonRight.Add(textUpLabel, 0, 0);
        _gridFeedbackButtonRight.Add(imageArrowLeft, 0, 1);

        //tap event on grid layout 
        var tapGestureRecognizer = new TapGestureRecognizer();
        tapGestureRecognizer.Tapped += ShowAppSurvey;
        _gridFeedbackButtonRight.GestureRecognizers.Add(tapGestureRecognizer);
    }

    /// <summary>
    /// The async void event handler awaits the popup push, then hides the button until the next
    /// OnAppearing checks the survey response again.
    /// </summary>
    public async void ShowAppSurvey(object sender, System.EventArgs e)
    {
        //feedback popup
        await App.BasePageModel.CoreMethods.PushPageModel<AppSurveyPageModel>(null, true, false);
        _gridFeedbackButtonRight.IsVisible = false;
    }
    #endregion
}
