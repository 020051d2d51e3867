/*
 * Shows a single notice passed in as a LeistungsNoticeResponse and lets the user mark it as read.
 * Init takes the notice text from the init data, and PostInitializeTranslations fills the fixed
 * labels. ReadCommand runs Read, which reports the notice's LeistungId and NoticeHash to the
 * transports overview service, waits one second and then pops the page. Read depends on the
 * response stored by Init, so Init must run before the command fires.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Transports;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.PageModels.Transports
{
    public class MessagePageModel : BasePageModel
    {
        private readonly ITransportsOverviewService _transportsOverviewService;
        /// <summary>
        /// Set in Init and read in Read, where its id and hash identify which notice is marked as
        /// read.
        /// </summary>
        private LeistungsNoticeResponse _leistungsNoticeResponse;
        private string _messageTitleLabelText;
        private string _noticeText;
        private string _allMessagesLabelText;
        private string _readButtonLabelText;
        private ICommand _readCommand;

        public string MessageTitleLabelText
        {
            get => _messageTitleLabelText;
            set
            {
                if (string.Equals(_messageTitleLabelText, value, StringComparison.Ordinal)) return;
                _messageTitleLabelText = value;
                RaisePropertyChanged();
            }
        }

        public string NoticeText
        {
            get => _noticeText;
            set
            {
                if (string.Equals(_noticeText, value, StringComparison.Ordinal)) return;
                _noticeText = value;
                RaisePropertyChanged();
            }
        }

        public string AllMessagesLabelText
        {
            get => _allMessagesLabelText;
            set
            {
                if (string.Equals(_allMessagesLabelText, value, StringComparison.Ordinal)) return;
                _allMessagesLabelText = value;
                RaisePropertyChanged();
            }
        }

        public string ReadButtonLabelText
        {
            get => _readButtonLabelText;
            set
            {
                if (string.Equals(_readButtonLabelText, value, StringComparison.Ordinal)) return;
                _readButtonLabelText = value;
                RaisePropertyChanged();
            }
        }

        public ICommand ReadCommand
        {
            get => _readCommand;
            set
            {
                if (Equals(_readCommand, value)) return;
                _readCommand = value;
                RaisePropertyChanged();
            }
        }

        public MessagePageModel(ITransportsOverviewService transportsOverviewService)
        {
            _transportsOverviewService = transportsOverviewService;

            ReadCommand = new Command(async () => await Read());
        }

        public override void Init(object initData)
        {
            base.Init(initData);
            // The same object is kept so that Read can take LeistungId and NoticeHash from it
            // later.
            _leistungsNoticeResponse = initData as LeistungsNoticeResponse;
            NoticeText = _leistungsNoticeResponse.Notice;
        }

        protected override void PostInitializeTranslations()
        {
            base.PostInitializeTranslations();
            MessageTitleLabelText = TranslationsService.Translate("nachricht_von_lkwnbspwalter");
            AllMessagesLabelText = TranslationsService.Translate("nachrichten_thema_finden_menuepunkt");
            ReadButtonLabelText = TranslationsService.Translate("gelesen");
        }

        private async Task Read()
        {
            try
            {
                // Paired with FinishServiceCallUi in the finally block, so the UI is restored
                // whether the call succeeds or throws.
                PrepareServiceCallUi();

                var leistungId = _leistungsNoticeResponse.LeistungId;
                var noticeHash = _leistungsNoticeResponse.NoticeHash;

                await _transportsOverviewService.SetWrittenNoticeRead(leistungId, noticeHash);
                // Adds a fixed one-second pause, so even a call that returns at once leaves the
                // page open for about a second before it closes.
                await Task.Delay(1000);

                // Reached only when SetWrittenNoticeRead did not throw; on failure the page stays
                // open after the error is handled.
                Close();
            }
            catch (Exception exc)
            {
                await HandleException(exc, true);
            }
            finally
            {
                FinishServiceCallUi();
            }
        }

        private void Close()
        {
            // Pops without a result value, queued on the main thread, so Read's finally block runs
            // without waiting for navigation.
            MainThread.BeginInvokeOnMainThread(async () => await CoreMethods.PopPageModel(true, false));
        }
    }
}
