using System.IO;
using System.Net;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Storage;

namespace GalroVex.Mobile.App.PageModels.Documents
{
    /// <summary>
    /// Shows a PDF from a file name through the bundled pdf.js viewer in a WebView and lets the
    /// user share it.
    /// </summary>
    public class PdfDocumentPageModel : BasePageModel
    {
        string documentSource;
        public string DocumentSource
        {
            get => documentSource;
            set
            {
                if (string.Equals(documentSource, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                documentSource = value;
                RaisePropertyChanged();
            }
        }

        ICommand shareCommand;
        public ICommand ShareCommand
        {
            get => shareCommand;
            set
            {
                if (object.Equals(shareCommand, value))
                {
                    return;
                }

                shareCommand = value;
                RaisePropertyChanged();
            }
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            DocumentSource = initData.ToString();

            // Title is the file name without extension, underscores turned into spaces;
            // "Freight_Letter.pdf" becomes "Freight Letter".
            var documentType = Path.GetFileNameWithoutExtension(DocumentSource).Replace("_", " ");

            var fileName = Path.GetFileName(DocumentSource);
            var path = FileSystem.CacheDirectory;
            // The file is expected in the cache directory under its file name; sharing uses this
            // path.
            var documentPath = Path.Combine(path, fileName);

            Title = documentType;

            // Adds to the global WebView mapper, so the file access settings reach every WebView
            // created afterwards, and each call to Init appends the mapping again.
#if ANDROID
            WebViewHandler.Mapper.AppendToMapping("pdfviewer", (handler, View) =>
            {
                handler.PlatformView.Settings.AllowFileAccess = true;
                handler.PlatformView.Settings.AllowFileAccessFromFileURLs = true;
                handler.PlatformView.Settings.AllowUniversalAccessFromFileURLs = true;
            });
#endif

            // Only the file name is URL encoded, so characters like spaces or '&' stay inside the
            // viewer's file parameter.
            var path2 = path + "/" + WebUtility.UrlEncode(fileName);

            DocumentSource = "file:///android_asset/pdfjs/web/viewer.html?file=" + path2;

            ShareCommand = new Command(async () => await Constants.ShareDocument(Title, documentPath));
        }
    }
}
