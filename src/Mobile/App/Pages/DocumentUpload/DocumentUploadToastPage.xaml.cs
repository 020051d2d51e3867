/*
 * Popup page that gives its Toast element to a DocumentUploadToastPageModel whenever one becomes
 * its binding context, and ignores the back button.
 */
namespace GalroVex.Mobile.App.Pages.DocumentUpload;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DocumentUploadToastPage : TemplatedPopupBasePage
{
    public DocumentUploadToastPage()
    {
        InitializeComponent();
    }

    protected override void OnBindingContextChanged()
    {
        if (this.BindingContext is PageModels.DocumentUpload.DocumentUploadToastPageModel viewModel)
            viewModel.Toast = Toast;

        base.OnBindingContextChanged();
    }

    protected override bool OnBackButtonPressed()
    {
        return true;
    }
}
