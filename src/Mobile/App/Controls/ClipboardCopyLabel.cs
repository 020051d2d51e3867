/*
 * Makes a label copy its text to the clipboard on a long press and confirm this with a translated
 * toast. The constructor hands a command to the base label's long-press command. The handler tints
 * the background for one second, then copies an extracted request ID, the plain Text, or the
 * non-title spans of formatted text, and restores the original background.
 */
using System.Windows.Input;
using Acr.UserDialogs;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.Services;
using MR.Gestures;

namespace GalroVex.Mobile.App.Controls
{
    public class ClipboardCopyLabel : MR.Gestures.Label
    {
        public static readonly BindableProperty LongPressingCopyCommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ClipboardCopyLabel), null, BindingMode.OneWay);

        private ITranslationService TranslationsService;

        public ICommand LongPressingCopyCommand
        {
            get => (ICommand)GetValue(LongPressingCopyCommandProperty);
            set
            {
                if (Equals(LongPressingCopyCommand, value))
                    return;

                SetValue(LongPressingCopyCommandProperty, value);
                OnPropertyChanged(nameof(LongPressingCopyCommand));
            }
        }

        private bool _isTitle = false;
        public bool IsTitle
        {
            get => _isTitle;
            set
            {
                if (_isTitle == value)
                    return;

                _isTitle = value;
                OnPropertyChanged(nameof(IsTitle));
            }
        }

        public ClipboardCopyLabel()
        {
            TranslationsService = App.ServiceProvider.GetService(typeof(ITranslationService)) as TranslationService;
            LongPressingCopyCommand = new Command<LongPressEventArgs>(LongPressCopy);
            LongPressingCommand = LongPressingCopyCommand;
            HorizontalOptions = LayoutOptions.Start;
            TextColor = GalroVex.Mobile.App.Helpers.Colors.TextPrimary;
        }

        async void LongPressCopy(LongPressEventArgs eventArgs)
        {
            // The original background is read before tinting so it can be restored afterwards,
            // with a null original restored as Transparent.
            var color = (Color)GetValue(VisualElement.BackgroundColorProperty);

            await UpdateBackground(color);

            // When the request-ID check copies something, the normal copy below is skipped.
            if(await CheckKeycloakSupportToolMessage()) { ResetBackground(color); return; }

            await Microsoft.Maui.ApplicationModel.DataTransfer.Clipboard.SetTextAsync(Text);

            string subString = string.Empty;
            // With formatted text, the clipboard is written a second time, and the joined spans
            // whose AutomationId is not Title replace Text.
            if (FormattedText != null)
            {
                foreach (var span in this.FormattedText.Spans)
                {
                    if (span.AutomationId != "Title")
                    {
                        subString = subString + span.Text;
                    }
                }

                await Microsoft.Maui.ApplicationModel.DataTransfer.Clipboard.SetTextAsync(subString);
            }


            ShowToast();

            ResetBackground(color);
        }

        async Task UpdateBackground(Color color)
        {
            BackgroundColor = GalroVex.Mobile.App.Helpers.Colors.Divider;

            await Task.Delay(1000);
        }

        void ResetBackground(Color color)
        {
            if(color == null)
                color = GalroVex.Mobile.App.Helpers.Colors.Transparent;

            BackgroundColor = color;
        }

        /// <summary>
        /// Returns false without copying when Text is empty or lacks the marker.
        /// </summary>
        async Task<bool> CheckKeycloakSupportToolMessage()
        {
            var searchedText = "RequestId:";
            if(string.IsNullOrEmpty(Text) || !Text.Contains(searchedText)) return false;

            // Example: for "RequestId: 123." the marker is at 0, so the start is 11 and the length
            // is 15 - 12 = 3, and "123" is copied without the last character.
            var startIndex = this.Text.IndexOf(searchedText) + 11;
            if (startIndex >= this.Text.Length) return false;
            string subString = this.Text.Substring(startIndex, this.Text.Length - (startIndex + 1));

            await Microsoft.Maui.ApplicationModel.DataTransfer.Clipboard.Default.SetTextAsync(subString);
            ShowToast();

            return true;
        }

        void ShowToast()
        {
            var config = new ToastConfig(TranslationsService.Translate("text_wurde_erfolgreich_kopiert", false));
            config.SetDuration(1500);
            config.SetPosition(ToastPosition.Bottom);
            UserDialogs.Instance.Toast(config);
        }
    }
}
