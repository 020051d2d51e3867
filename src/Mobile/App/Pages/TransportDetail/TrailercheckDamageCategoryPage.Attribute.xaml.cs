using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Pages.TransportDetail;

/// <summary>  
/// A page for selecting damage category in trailer check process  
/// </summary>  
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TrailercheckDamageCategoryPage : TemplatedBasePage
{
}
