/*
 * Turns the page's init data into a bindable HTML source: Init builds an HtmlWebViewSource from a
 * WebViewContent, and the HtmlSource setter raises a change only when the value differs.
 */
using GalroVex.Mobile.App.Models;
using GalroVex.Mobile.App.PageModels;

namespace GalroVex.Mobile.App.ViewModels.WebView;

/// <summary>
/// Shows the HTML of a WebViewContent passed to Init; relative links resolve against its BaseUrl.
/// </summary>
public class WebViewPageModel : BasePageModel
{
    private HtmlWebViewSource _htmlSource;

    public HtmlWebViewSource HtmlSource
    {
        get => _htmlSource;
        set
        {
            // Skips the notification when an equal source is assigned again, so no redundant
            // PropertyChanged is raised.
            if (Equals(_htmlSource, value))
                return;

            _htmlSource = value;
            RaisePropertyChanged(nameof(HtmlSource));
        }
    }

    public override void Init(object initData)
    {
        base.Init(initData);

        // Any other init data, null included, leaves HtmlSource as it was, which is null on a
        // fresh page.
        if (initData is WebViewContent webViewContent)
        {
            HtmlSource = new HtmlWebViewSource
            {
                Html = webViewContent.Content,
                BaseUrl = webViewContent.BaseUrl
            };
        }
    }
}
