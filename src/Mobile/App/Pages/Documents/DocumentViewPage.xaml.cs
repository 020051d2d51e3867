/*
 * Two code-built document viewers: one shows an image that responds to pinch, pan and double-tap,
 * and the other shows a PDF in a web view. Each adds a toolbar share button bound to its page
 * model's ShareCommand. Every binding resolves by property name against whichever page model
 * becomes the BindingContext.
 */
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.Pages.Documents;

public class ImageDocumentPage : TemplatedBasePage
{
    public ImageDocumentPage()
    {
        var shareButton = new ToolbarItem
        {
            IconImageSource = "icon_share",
            Order = ToolbarItemOrder.Primary,
        };
        shareButton.SetBinding(MenuItem.CommandProperty, nameof(PageModels.Documents.ImageDocumentPageModel.ShareCommand));
        ToolbarItems.Add(shareButton);

        var newGrid = new Grid
        {
            ColumnSpacing = 0,
            RowSpacing = 0,
            BackgroundColor = Colors.DocumentBackground,
        };

        // A single star-sized row and column make the one cell fill the page, so the gesture
        // wrapper spans the whole area.
        newGrid.RowDefinitions.Add(new() { Height = new GridLength(1, GridUnitType.Star) });
        newGrid.ColumnDefinitions.Add(new() { Width = new GridLength(1, GridUnitType.Star) });

        var image = new Image();
        image.SetBinding(Image.SourceProperty, nameof(PageModels.Documents.ImageDocumentPageModel.ImageSource));
        // The image has no gesture handlers of its own, so its zoom and offset change only through
        // these bound page-model values.
        image.SetBinding(VisualElement.ScaleProperty, nameof(PageModels.Documents.ImageDocumentPageModel.Scale));
        image.SetBinding(VisualElement.TranslationXProperty, nameof(PageModels.Documents.ImageDocumentPageModel.TranslationX));
        image.SetBinding(VisualElement.TranslationYProperty, nameof(PageModels.Documents.ImageDocumentPageModel.TranslationY));

        // This wrapper, not the image, receives touch input. Pinch, double-tap and pan go to the
        // page model's commands, and the image only renders the resulting transform.
        var gridContainer = new MR.Gestures.ContentView()
        {
            Content = image
        };
        gridContainer.SetBinding(MR.Gestures.ContentView.PinchingCommandProperty, nameof(PageModels.Documents.ImageDocumentPageModel.PinchingCommand));
        gridContainer.SetBinding(MR.Gestures.ContentView.DoubleTappedCommandProperty, nameof(PageModels.Documents.ImageDocumentPageModel.DoubleTappedCommand));
        gridContainer.SetBinding(MR.Gestures.ContentView.PanningCommandProperty, nameof(PageModels.Documents.ImageDocumentPageModel.PanningCommand));

        newGrid.Add(gridContainer, 0, 0);

        Content = newGrid;
    }
}

public class PdfDocumentPage : TemplatedBasePage
{
    public PdfDocumentPage()
    {
        var shareButton = new ToolbarItem
        {
            IconImageSource = "icon_share",
            Order = ToolbarItemOrder.Primary,
        };
        shareButton.SetBinding(MenuItem.CommandProperty, nameof(PageModels.Documents.PdfDocumentPageModel.ShareCommand));
        ToolbarItems.Add(shareButton);

        var webView = new Views.CustomViews.PdfWebView()
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            BackgroundColor = Colors.DocumentBackground,
        };

        webView.SetBinding(Microsoft.Maui.Controls.WebView.SourceProperty, nameof(PageModels.Documents.PdfDocumentPageModel.DocumentSource));

        Content = webView;
    }
}
