/*
 * Popup page that passes its Toast element to a BonusProgramToastPageModel binding context and
 * keeps the back button from closing it.
 */
using GalroVex.Mobile.App.PageModels.BonusProgram;
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Pages.BonusProgram;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class BonusProgramToastPage : TemplatedPopupBasePage
{
    public BonusProgramToastPage()
    {
        InitializeComponent();
    }

    protected override void OnBindingContextChanged()
    {
        if(BindingContext is BonusProgramToastPageModel model)
		{
            // Any other binding-context type leaves the model without a Toast.
            model.Toast = Toast;
		}
        base.OnBindingContextChanged();
    }

    /// <summary>
    /// Returning true marks the back press as handled, so the popup stays open.
    /// </summary>
    protected override bool OnBackButtonPressed() => true;
}
