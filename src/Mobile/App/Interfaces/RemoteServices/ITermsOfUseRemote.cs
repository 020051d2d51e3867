/*
 * Refit client for legal texts: the content calls take a BaseRequest, while getting or setting the
 * terms status takes an AuthRequest or a TermsOfUseStatusRequest, and both return
 * TermsOfUseStatusResponse. The privacy policy content is served under /PrivacyPolicy.
 */
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.TermsOfUse;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface ITermsOfUseRemote
{
    [Post("/TermsOfUse/GetContent")]
    Task<TermsOfUseContentResponse> GetTermsOfUseMessage(BaseRequest request);

    [Post("/TermsOfUse/GetStatus")]
    Task<TermsOfUseStatusResponse> GetTermsOfUseStatus(AuthRequest request);

    [Post("/TermsOfUse/SetStatus")]
    Task<TermsOfUseStatusResponse> SetTermsOfUseStatus(TermsOfUseStatusRequest request);

    [Post("/PrivacyPolicy/GetContent")]
    Task<PrivacyPolicyResponse> GetPrivacyPolicyMessage(BaseRequest request);
}
