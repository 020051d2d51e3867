/*
 * Text content and acceptance state for legal pages. The privacy policy and terms-of-use responses
 * share a headline, notification and content shape, and the status request and response each carry
 * one Accepted flag.
 */
namespace GalroVex.Shared.Models.TermsOfUse
{
    public class PrivacyPolicyResponse
    {
        public string Headline { get; set; }
        public string Notification { get; set; }
        public string Content { get; set; }
    }

    public class TermsOfUseContentResponse
    {
        public string Headline { get; set; }
        public string Notification { get; set; }
        public string Content { get; set; }
    }

    public class TermsOfUseStatusRequest : AuthRequest
    {
        public bool Accepted { get; set; }
    }

    public class TermsOfUseStatusResponse
    {
        public bool Accepted { get; set; }
    }
}
