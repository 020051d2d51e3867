/*
 * Holds web view content together with its base URL.
 */
namespace GalroVex.Mobile.App.Models
{
    public class WebViewContent
    {
        public string Content { get; set; }
        public string BaseUrl { get; set; }
    }
}
