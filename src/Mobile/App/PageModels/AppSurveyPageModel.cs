/*
 * Shows a survey URL read from the shared App.AppSurveyResponse and offers two commands: close the
 * page, or reject the survey. Rejecting adds the current URL to a rejected-URL list kept in the
 * settings repository, clears App.AppSurveyResponse and then pops the page. Closing only pops the
 * page and leaves the shared response as it is. The URL is read once in the constructor, so a
 * response set later does not reach an instance that already exists.
 */
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;

namespace GalroVex.Mobile.App.PageModels.Transports
{
    public class AppSurveyPageModel : BasePageModel
    {
        #region Fields
        private readonly ISettingsRepository _settingsRepository;
        #endregion

        #region Properties
        private string _appSurveyUrl;
        public string AppSurveyUrl
        {
            get => _appSurveyUrl;
            set
            {
                // The ordinal comparison means that assigning the same string again raises no
                // PropertyChanged, and null compared with null counts as equal.
                if (string.Equals(_appSurveyUrl, value, StringComparison.Ordinal))
                {
                    return;
                }
                _appSurveyUrl = value;
                RaisePropertyChanged(nameof(AppSurveyUrl));
            }
        }

        private ICommand _rejectAppSurveyCommand;
        public ICommand RejectAppSurveyCommand
        {
            get => _rejectAppSurveyCommand;
            set
            {
                if (Equals(_rejectAppSurveyCommand, value)) return;
                _rejectAppSurveyCommand = value;
                RaisePropertyChanged(nameof(RejectAppSurveyCommand));
            }
        }

        private ICommand _closeAppSurveyCommand;
        public ICommand CloseAppSurveyCommand
        {
            get => _closeAppSurveyCommand;
            set
            {
                if (Equals(_closeAppSurveyCommand, value)) return;
                _closeAppSurveyCommand = value;
                RaisePropertyChanged(nameof(CloseAppSurveyCommand));
            }
        }
        #endregion

        #region Constructors & destructors
        public AppSurveyPageModel(ISettingsRepository settingsRepository)
        {
            _settingsRepository = settingsRepository;

            RejectAppSurveyCommand = new Command(RejectAppSurvey);
            CloseAppSurveyCommand = new Command(Close);
            // If there is no response, or its Url is null or empty, AppSurveyUrl stays null.
            if (!string.IsNullOrEmpty(App.AppSurveyResponse?.Url))
            {
                AppSurveyUrl = App.AppSurveyResponse.Url;
            }
        }
        #endregion

        #region Methods
        private void Close()
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await this.CoreMethods.PopPageModel(true, false);
            });
        }

        private void RejectAppSurvey()
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                PrepareServiceCallUi();

                await Task.Delay(300);

                // Add the rejected url to the settings
                var rejectedUrlList = await _settingsRepository.GetAppSurveyRejectedUrlList();
                // Nothing checks for duplicates, so rejecting the same URL twice stores it twice,
                // and a null AppSurveyUrl is stored as a null entry.
                rejectedUrlList.Add(AppSurveyUrl);
                // The whole list is written back, so this is a read-modify-write of the stored
                // value.
                await _settingsRepository.SetAppSurveyRejectedUrlList(rejectedUrlList);

                // Reset the app survey response
                App.AppSurveyResponse = null;

                await this.CoreMethods.PopPageModel(true, false);

                // This runs only after the pop has finished; if an awaited call above throws, it
                // is never reached.
                FinishServiceCallUi();
            });
        }
        #endregion
    }
}
