/*
 * Loads the privacy text from the terms-of-use service when the pop-up appears and shows it in a
 * web view, wrapped in a fixed HTML frame; service errors go to HandleException.
 */
using System;
using System.Threading.Tasks;
using GalroVex.Mobile.App.Interfaces.Services;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.PageModels.PrivacyPolicy;

/// <summary>
/// Pop-up with the further privacy information from the server; title and OK text come from the
/// ConfigurePopup passed to Init.
/// </summary>
public class PrivacyPolicyPopUpPageModel : PopupBasePageModel
{
    private readonly ITermsOfUseService _termsOfUseService;

    private HtmlWebViewSource _privacyPolicyFurtherInfoHtmlSource;

    public HtmlWebViewSource PrivacyPolicyFurtherInfoHtmlSource
    {
        get => _privacyPolicyFurtherInfoHtmlSource;
        set
        {
            if (Equals(_privacyPolicyFurtherInfoHtmlSource, value))
                return;

            _privacyPolicyFurtherInfoHtmlSource = value;
            RaisePropertyChanged(nameof(PrivacyPolicyFurtherInfoHtmlSource));
        }
    }

    /// <summary>
    /// The viewport tag makes the web view lay the page out at device width, and the div sets one
    /// font and size for all of the server's text.
    /// </summary>
    private const string HtmlBegin =
        "<meta name='viewport' content='width=device-width, initial-scale=1'>" +
        "<div style='font-family:Roboto;font-size:12px;'>";

    private const string HtmlEnd = "</div>";

    public PrivacyPolicyPopUpPageModel(ITermsOfUseService termsOfUseService)
    {
        _termsOfUseService = termsOfUseService;
    }

    protected override async Task OnViewAppeared()
    {
        try
        {
            PrepareServiceCallUi();
            var response = await _termsOfUseService.GetPrivacyPolicyText();

            // Headline and content are joined as raw HTML, headline first, between HtmlBegin and
            // HtmlEnd.
            PrivacyPolicyFurtherInfoHtmlSource = new HtmlWebViewSource
            {
                Html = HtmlBegin + response.Headline + response.Content + HtmlEnd
            };
        }
        catch (Exception e)
        {
            await HandleException(e);
        }

        // Runs after the catch, so the busy state ends whether the load worked or HandleException
        // handled a failure.
        FinishServiceCallUi();
    }
}
