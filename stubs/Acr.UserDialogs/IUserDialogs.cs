// Stand-in for the Acr.UserDialogs library: the dialogs the app shows (alerts, confirmations,
// action sheets, date prompt, toasts, loading indicator).
namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        void ShowLoading(string title = null, MaskType? maskType = null);

        void HideLoading();

        IDisposable Alert(string message, string title = null, string okText = null);

        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);

        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null);

        Task<bool> ConfirmAsync(ConfirmConfig config, CancellationToken? cancelToken = null);

        /// <summary>
        /// Returns the text of the chosen button (the cancel text when cancelled).
        /// </summary>
        Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons);

        /// <summary>
        /// Runs the chosen option's action.
        /// </summary>
        IDisposable ActionSheet(ActionSheetConfig config);

        Task<DatePromptResult> DatePromptAsync(DatePromptConfig config, CancellationToken? cancelToken = null);

        IDisposable Toast(string title, TimeSpan? dismissTimer = null);

        IDisposable Toast(ToastConfig cfg);
    }
}
