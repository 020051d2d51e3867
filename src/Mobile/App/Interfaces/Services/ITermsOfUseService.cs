/*
 * Declares checking and recording terms acceptance, fetching terms and privacy texts, and getting
 * a privacy notice link string.
 */
using GalroVex.Shared.Models.TermsOfUse;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface ITermsOfUseService
{
    Task<bool> CheckUserAcceptedTerms();
    Task<TermsOfUseContentResponse> GetTermsOfUseText();
    Task AcceptTermsOfUse();
    Task<PrivacyPolicyResponse> GetPrivacyPolicyText();
    Task<string> GetDataPrivacyNoticeLink();
}
