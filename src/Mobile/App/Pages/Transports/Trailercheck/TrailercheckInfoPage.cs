/*
 * Code-behind for a compiled XAML page that loads its layout, then hands the layout's contentGrid
 * to GetAppSurvey.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.Transports.Trailercheck;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Pages.Transports.Trailercheck;


[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TrailercheckInfoPage:global::GalroVex.Mobile.App.Pages.TemplatedBasePage
{
	public TrailercheckInfoPage()
	{
		InitializeComponent();
		// Must follow InitializeComponent, which assigns contentGrid.
		GetAppSurvey(contentGrid);
	}
}
