/*
 * Adds a string Uri bindable property to WebView; the setter skips SetValue and the extra
 * notification when the new value matches ordinally.
 */
namespace GalroVex.Mobile.App.Views.CustomViews;

public class PdfWebView : WebView
{
    public static readonly BindableProperty UriProperty = BindableProperty.Create(nameof(Uri), typeof(string), typeof(PdfWebView));

    public string Uri
    {
        get => (string)GetValue(UriProperty);
        set
        {
            if (string.Equals(Uri, value, StringComparison.Ordinal))
            {
                return;
            }

            SetValue(UriProperty, value);
            OnPropertyChanged(nameof(Uri));
        }
    }
}
