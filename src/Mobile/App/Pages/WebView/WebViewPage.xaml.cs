/*
 * Shows a full-page web view whose source comes from the HtmlSource binding.
 */
using GalroVex.Mobile.App.ViewModels.WebView;

namespace GalroVex.Mobile.App.Pages.WebView;

public class WebViewPage : TemplatedBasePage
{
	public WebViewPage()
	{
        var webView = new Microsoft.Maui.Controls.WebView();
        webView.SetBinding(Microsoft.Maui.Controls.WebView.SourceProperty, "HtmlSource");
		Content = webView;
	}
}
