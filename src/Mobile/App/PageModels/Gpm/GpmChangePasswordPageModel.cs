/*
 * Backs a change-password form with three fields: current, new and repeated password. Each field
 * setter triggers a handler that recolours the field, updates the three rule icons and recomputes
 * whether the send button is enabled. The rules are computed from NewPassword on every read, so
 * the setter raises their change events. Sending calls the service with the current and new
 * password. On success it shows a top notification and clears the form. A readable server error
 * message is reported as a validation notification, and any other failure goes to generic
 * exception handling.
 */
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Gpm;
using Microsoft.Maui.Controls;
using Refit;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.PageModels.Gpm;

public class GpmChangePasswordPageModel : BasePageModel
{
    private readonly IGpmService _gpmService;

    private bool _sendingReport;
    private StackLayout _content;
    private string _notificationTitle;
    private string _notificationText;
    private bool _isVisibleNotification = true;
    private string _passwordLabelText;
    private string _passwordPlaceholder;
    private Color _passwordPlaceholderColor = Colors.PlaceholderText;
    private string _password;
    private Color _passwordColor = Colors.TextPrimary;
    private string _newPasswordLabelText;
    private string _newPasswordPlaceholder;
    private Color _newPasswordPlaceholderColor = Colors.PlaceholderText;
    private string _newPassword = string.Empty;
    private Color _newPasswordColor = Colors.TextPrimary;
    private string _repeatPasswordLabelText;
    private string _repeatPasswordPlaceholder;
    private Color _repeatPasswordPlaceholderColor = Colors.PlaceholderText;
    private string _repeatPassword;
    private Color _repeatPasswordColor = Colors.TextPrimary;
    /// <summary>
    /// Icons start as "pwdcheck_undefined" and stay so while NewPassword is empty;
    /// OnNewPasswordChanged switches them to success or error.
    /// </summary>
    private string _securityRule1IconSource = "pwdcheck_undefined";
    private string _securityRule1LabelText;
    private string _securityRule2IconSource = "pwdcheck_undefined";
    private string _securityRule2LabelText;
    private string _securityRule3IconSource = "pwdcheck_undefined";
    private string _securityRule3LabelText;
    private string _sendButtonText;
    private bool _isSendButtonEnabled;
    /// <summary>
    /// Becomes false after the first OnViewAppeared.
    /// </summary>
    private bool _isFirstLoad = true;

    /// <summary>
    /// Guards SendButtonCommand against re-entry while a change request is awaiting.
    /// </summary>
    private bool _isSendingReport
    {
      get => _sendingReport;
      set
      {
        if (_sendingReport == value)
          return;
        _sendingReport = value;
        RaisePropertyChanged(nameof (_isSendingReport));
      }
    }

    public StackLayout Content
    {
      get => _content;
      set
      {
        if (Equals(_content, value))
          return;
        _content = value;
        RaisePropertyChanged(nameof (Content));
      }
    }

    public string NotificationTitle
    {
      get => _notificationTitle;
      set
      {
        if (string.Equals(_notificationTitle, value, StringComparison.Ordinal))
          return;
        _notificationTitle = value;
        RaisePropertyChanged(nameof (NotificationTitle));
      }
    }

    public string NotificationText
    {
      get => _notificationText;
      set
      {
        if (string.Equals(_notificationText, value, StringComparison.Ordinal))
          return;
        _notificationText = value;
        RaisePropertyChanged(nameof (NotificationText));
      }
    }

    public bool IsVisibleNotification
    {
      get => _isVisibleNotification;
      set
      {
        if (_isVisibleNotification == value)
          return;
        _isVisibleNotification = value;
        RaisePropertyChanged(nameof (IsVisibleNotification));
      }
    }

    public string PasswordLabelText
    {
      get => _passwordLabelText;
      set
      {
        if (string.Equals(_passwordLabelText, value, StringComparison.Ordinal))
          return;
        _passwordLabelText = value;
        RaisePropertyChanged(nameof (PasswordLabelText));
      }
    }

    public string PasswordPlaceholder
    {
      get => _passwordPlaceholder;
      set
      {
        if (string.Equals(_passwordPlaceholder, value, StringComparison.Ordinal))
          return;
        _passwordPlaceholder = value;
        RaisePropertyChanged(nameof (PasswordPlaceholder));
      }
    }

    public Color PasswordPlaceholderColor
    {
      get => _passwordPlaceholderColor;
      set
      {
        if (Equals(_passwordPlaceholderColor, value))
          return;
        _passwordPlaceholderColor = value;
        RaisePropertyChanged(nameof (PasswordPlaceholderColor));
      }
    }

    public string Password
    {
      get => _password;
      set
      {
        if (string.Equals(_password, value, StringComparison.Ordinal))
          return;
        _password = value;
        // The handler runs before the change event, so PasswordColor and the button state are
        // already updated when bindings read Password.
        this.OnCurrentPasswordChanged();
        RaisePropertyChanged(nameof (Password));
      }
    }

    public Color PasswordColor
    {
      get => _passwordColor;
      set
      {
        if (Equals(_passwordColor, value))
          return;
        _passwordColor = value;
        RaisePropertyChanged(nameof (PasswordColor));
      }
    }

    public string NewPasswordLabelText
    {
      get => _newPasswordLabelText;
      set
      {
        if (string.Equals(_newPasswordLabelText, value, StringComparison.Ordinal))
          return;
        _newPasswordLabelText = value;
        RaisePropertyChanged(nameof (NewPasswordLabelText));
      }
    }

    public string NewPasswordPlaceholder
    {
      get => _newPasswordPlaceholder;
      set
      {
        if (string.Equals(_newPasswordPlaceholder, value, StringComparison.Ordinal))
          return;
        _newPasswordPlaceholder = value;
        RaisePropertyChanged(nameof (NewPasswordPlaceholder));
      }
    }

    public Color NewPasswordPlaceholderColor
    {
      get => _newPasswordPlaceholderColor;
      set
      {
        if (Equals(_newPasswordPlaceholderColor, value))
          return;
        _newPasswordPlaceholderColor = value;
        RaisePropertyChanged(nameof (NewPasswordPlaceholderColor));
      }
    }

    public string NewPassword
    {
      get => _newPassword;
      set
      {
        if (string.Equals(_newPassword, value, StringComparison.Ordinal))
          return;
        _newPassword = value;
        // The rule properties have no backing fields, so their change events must be raised here
        // for bound views to re-read them.
        RaisePropertyChanged("IsSecurityRule1");
        RaisePropertyChanged("IsSecurityRule2");
        RaisePropertyChanged("IsSecurityRule3");
        // This also empties RepeatPassword, so any edit to the new password forces the repeat to
        // be typed again.
        this.OnNewPasswordChanged();
        RaisePropertyChanged(nameof (NewPassword));
      }
    }

    public Color NewPasswordColor
    {
      get => _newPasswordColor;
      set
      {
        if (Equals(_newPasswordColor, value))
          return;
        _newPasswordColor = value;
        RaisePropertyChanged(nameof (NewPasswordColor));
      }
    }

    public string RepeatPasswordLabelText
    {
      get => _repeatPasswordLabelText;
      set
      {
        if (string.Equals(_repeatPasswordLabelText, value, StringComparison.Ordinal))
          return;
        _repeatPasswordLabelText = value;
        RaisePropertyChanged(nameof (RepeatPasswordLabelText));
      }
    }

    public string RepeatPasswordPlaceholder
    {
      get => _repeatPasswordPlaceholder;
      set
      {
        if (string.Equals(_repeatPasswordPlaceholder, value, StringComparison.Ordinal))
          return;
        _repeatPasswordPlaceholder = value;
        RaisePropertyChanged(nameof (RepeatPasswordPlaceholder));
      }
    }

    public Color RepeatPasswordPlaceholderColor
    {
      get => _repeatPasswordPlaceholderColor;
      set
      {
        if (Equals(_repeatPasswordPlaceholderColor, value))
          return;
        _repeatPasswordPlaceholderColor = value;
        RaisePropertyChanged(nameof (RepeatPasswordPlaceholderColor));
      }
    }

    public string RepeatPassword
    {
      get => _repeatPassword;
      set
      {
        if (string.Equals(_repeatPassword, value, StringComparison.Ordinal))
          return;
        _repeatPassword = value;
        this.OnRepeatPasswordChanged();
        RaisePropertyChanged(nameof (RepeatPassword));
      }
    }

    public Color RepeatPasswordColor
    {
      get => _repeatPasswordColor;
      set
      {
        if (Equals(_repeatPasswordColor, value))
          return;
        _repeatPasswordColor = value;
        RaisePropertyChanged(nameof (RepeatPasswordColor));
      }
    }

    public string SecurityRule1IconSource
    {
      get => _securityRule1IconSource;
      set
      {
        if (string.Equals(_securityRule1IconSource, value, StringComparison.Ordinal))
          return;
        _securityRule1IconSource = value;
        RaisePropertyChanged(nameof (SecurityRule1IconSource));
      }
    }

    public string SecurityRule1LabelText
    {
      get => _securityRule1LabelText;
      set
      {
        if (string.Equals(_securityRule1LabelText, value, StringComparison.Ordinal))
          return;
        _securityRule1LabelText = value;
        RaisePropertyChanged(nameof (SecurityRule1LabelText));
      }
    }

    public string SecurityRule2IconSource
    {
      get => _securityRule2IconSource;
      set
      {
        if (string.Equals(_securityRule2IconSource, value, StringComparison.Ordinal))
          return;
        _securityRule2IconSource = value;
        RaisePropertyChanged(nameof (SecurityRule2IconSource));
      }
    }

    public string SecurityRule2LabelText
    {
      get => _securityRule2LabelText;
      set
      {
        if (string.Equals(_securityRule2LabelText, value, StringComparison.Ordinal))
          return;
        _securityRule2LabelText = value;
        RaisePropertyChanged(nameof (SecurityRule2LabelText));
      }
    }

    public string SecurityRule3IconSource
    {
      get => _securityRule3IconSource;
      set
      {
        if (string.Equals(_securityRule3IconSource, value, StringComparison.Ordinal))
          return;
        _securityRule3IconSource = value;
        RaisePropertyChanged(nameof (SecurityRule3IconSource));
      }
    }

    public string SecurityRule3LabelText
    {
      get => _securityRule3LabelText;
      set
      {
        if (string.Equals(_securityRule3LabelText, value, StringComparison.Ordinal))
          return;
        _securityRule3LabelText = value;
        RaisePropertyChanged(nameof (SecurityRule3LabelText));
      }
    }

    public string SendButtonText
    {
      get => _sendButtonText;
      set
      {
        if (string.Equals(_sendButtonText, value, StringComparison.Ordinal))
          return;
        _sendButtonText = value;
        RaisePropertyChanged(nameof (SendButtonText));
      }
    }

    public bool IsSendButtonEnabled
    {
      get => _isSendButtonEnabled;
      set
      {
        if (_isSendButtonEnabled == value)
          return;
        _isSendButtonEnabled = value;
        RaisePropertyChanged(nameof (IsSendButtonEnabled));
      }
    }

    /// <summary>
    /// NewPassword starts empty, so these rules can be read before it is typed (the current
    /// password is usually typed first).
    /// </summary>
    public bool IsSecurityRule1 => this.NewPassword.Length >= 8;

    /// <summary>
    /// Requires at least one lowercase and one uppercase letter; "abcdefgh1" fails, "Abcdefgh1"
    /// passes.
    /// </summary>
    public bool IsSecurityRule2
    {
      get
      {
        return this.NewPassword.Any(char.IsLower) && this.NewPassword.Any(char.IsUpper);
      }
    }

    /// <summary>
    /// char.IsNumber accepts any Unicode numeric character, not just ASCII 0 to 9.
    /// </summary>
    public bool IsSecurityRule3 => this.NewPassword.Any(char.IsNumber);

    public bool IsFirstLoad
    {
      get => _isFirstLoad;
      set
      {
        if (_isFirstLoad == value)
          return;
        _isFirstLoad = value;
        RaisePropertyChanged(nameof (IsFirstLoad));
      }
    }

    public GpmChangePasswordPageModel(IGpmService gpmService) => _gpmService = gpmService;

    public override void Init(object initData) => base.Init(initData);

    /// <summary>
    /// Enables sending only if the current password is non-empty, all three rules pass and the
    /// repeat equals the new password exactly (ordinal ==). Example: current "x", new "Passwort1"
    /// (9 chars, mixed case, a digit) and repeat "Passwort1" enable it, while repeat "Passwort"
    /// disables it.
    /// </summary>
    protected void IsSendButtonEnabledChanged()
    {
      if (!string.IsNullOrEmpty(this.Password) && this.IsSecurityRule1 && this.IsSecurityRule2 && this.IsSecurityRule3 && this.NewPassword == this.RepeatPassword)
        this.IsSendButtonEnabled = true;
      else
        this.IsSendButtonEnabled = false;
    }

    private void OnCurrentPasswordChanged()
    {
      // Text identical to the placeholder string is shown in placeholder colour.
      this.PasswordColor = this.Password == this.PasswordPlaceholder ? Colors.PlaceholderText : Colors.TextPrimary;
      this.IsSendButtonEnabledChanged();
    }

    private void OnNewPasswordChanged()
    {
      this.NewPasswordColor = this.NewPassword == this.NewPasswordPlaceholder ? Colors.PlaceholderText : Colors.TextPrimary;
      // Setting RepeatPassword runs OnRepeatPasswordChanged when it changes, which recolours the
      // repeat field before the icons below are set.
      this.RepeatPassword = string.Empty;
      // Empty new password resets all icons to the neutral state rather than showing errors.
      if (string.IsNullOrEmpty(this.NewPassword))
      {
        this.SecurityRule1IconSource = "pwdcheck_undefined";
        this.SecurityRule2IconSource = "pwdcheck_undefined";
        this.SecurityRule3IconSource = "pwdcheck_undefined";
      }
      else
      {
        if (this.IsSecurityRule1)
          this.SecurityRule1IconSource = "pwdcheck_success";
        else
          this.SecurityRule1IconSource = "pwdcheck_error";
        if (this.IsSecurityRule2)
          this.SecurityRule2IconSource = "pwdcheck_success";
        else
          this.SecurityRule2IconSource = "pwdcheck_error";
        if (this.IsSecurityRule3)
          this.SecurityRule3IconSource = "pwdcheck_success";
        else
          this.SecurityRule3IconSource = "pwdcheck_error";
      }
      // Runs last so it sees the cleared RepeatPassword; after a new-password edit the button
      // stays off until the repeat is retyped.
      this.IsSendButtonEnabledChanged();
    }

    private void OnRepeatPasswordChanged()
    {
      // With no new password there is nothing to compare against, so the colour and the button
      // state are left as they are.
      if (string.IsNullOrEmpty(this.NewPassword))
        return;
      // The prefix check gives live feedback while typing: for new "Abcdefg1", repeat "Abc" stays
      // primary colour and "Abx" turns ErrorStrong. Exact equality for sending is checked
      // separately.
      this.RepeatPasswordColor = this.RepeatPassword == this.RepeatPasswordPlaceholder ? Colors.PlaceholderText : (this.NewPassword.StartsWith(this.RepeatPassword) ? Colors.TextPrimary : Colors.ErrorStrong);
      IsSendButtonEnabledChanged();
    }

    protected override void PostInitializeTranslations()
    {
      Title = TranslationsService.Translate("passwort");
      NotificationText = TranslationsService.Translate("bereich_koennen_passwort_aendern_aenderung") 
                         + " " 
                         + TranslationsService.Translate("bitte_beachten_vorgegebenen_sicherheitsrichtlinien");
      PasswordLabelText = TranslationsService.Translate("ihr_aktuelles_passwort");
      PasswordPlaceholder = TranslationsService.Translate("passwort");
      NewPasswordLabelText = TranslationsService.Translate("ihr_neues_passwort");
      NewPasswordPlaceholder = TranslationsService.Translate("neues_passwort");
      // The new and repeat fields share the same label key and differ only in their placeholders.
      RepeatPasswordLabelText = TranslationsService.Translate("ihr_neues_passwort");
      RepeatPasswordPlaceholder = TranslationsService.Translate("wiederholung_passwort");
      SecurityRule1LabelText = TranslationsService.Translate("mindestens_8_zeichen");
      SecurityRule2LabelText = TranslationsService.Translate("gross_und_kleinbuchstaben_verwenden");
      SecurityRule3LabelText = TranslationsService.Translate("mindestens_1_zahl");
      SendButtonText = TranslationsService.Translate("speichern");
    }

    /// <summary>
    /// Expects Content to be assigned before the view appears, since its IsVisible is set without a
    /// null check.
    /// </summary>
    protected override async Task OnViewAppeared()
    {
      Content.IsVisible = true;
      if (IsFirstLoad)
        IsFirstLoad = false;
      await Task.CompletedTask;
    }

    public ICommand SendButtonCommand
    {
      get
      {
        // Returns a new Command on each read. The two guards drop taps while a request is running
        // or the form is invalid.
        return new Command((Action) (async () =>
        {
          if (_isSendingReport)
            return;
          if (!IsSendButtonEnabled)
            return;
          _isSendingReport = true;
          
          try
          {
            PrepareServiceCallUi();
            // Success handling runs only if the service call completes without throwing.
            await _gpmService.ChangePassword(Password, NewPassword);
            
            this.ShowSuccessNotification();
            App.Firebase.LogEvent("WGS_set_password");
          }
          catch (Exception ex)
          {
            // Generic handling with a popup is used only when the error was not read as a server
            // validation message.
            if (!await this.IsServerPasswordValidationError(ex))
              await this.HandleException(ex, showPopup: true);
          }
          finally
          {
            // Runs on success and failure alike, so sending is possible again and the busy UI
            // always ends.
            _isSendingReport = false;
            FinishServiceCallUi();
          }
        }));
      }
    }

    private void ShowValidationErrorNotification()
    {
      // Hides the inline notification so it does not show alongside the top notification.
      this.IsVisibleNotification = false;
      this.ShowTopNotification(TopNotificationType.Error, TranslationsService.Translate("achtung_gross"), TranslationsService.Translate("unerwarteter_fehler_aufgetreten"));
    }

    private void ShowSuccessNotification()
    {
      this.IsVisibleNotification = false;
      this.ShowTopNotification(TopNotificationType.Success, TranslationsService.Translate("ihr_passwort_wurde_erfolgreich_geaendert"), string.Empty);
      // Clearing runs the field handlers, which reset the icons and disable the button.
      this.ClearFormData();
    }

    /// <summary>
    /// Returns false for non-Refit errors, unreadable bodies and bodies without ErrorMessage. Any
    /// other readable message returns true, which suppresses generic handling. The notification is
    /// shown only when the message contains one of the three status names.
    /// </summary>
    private async Task<bool> IsServerPasswordValidationError(Exception e)
    {
      if (!(e is ApiException apiException))
        return false;
      ErrorResponse contentAsAsync;
      try
      {
        contentAsAsync = await apiException.GetContentAsAsync<ErrorResponse>();
      }
      catch (Exception)
      {
        return false;
      }
      if (contentAsAsync == null || contentAsAsync.ErrorMessage == null)
        return false;
      // Matching is by substring of the enum member names, so a message embedding
      // "PasswordHistoryError" anywhere counts.
      if (contentAsAsync.ErrorMessage.Contains(SelfServiceActiveDirectoryOperationStatus.GeneralError.ToString()) || contentAsAsync.ErrorMessage.Contains(SelfServiceActiveDirectoryOperationStatus.PasswordHistoryError.ToString()) || contentAsAsync.ErrorMessage.Contains(SelfServiceActiveDirectoryOperationStatus.PasswordMismatchError.ToString()))
        this.ShowValidationErrorNotification();

      return true;
    }

    private void ClearFormData()
    {
      // Order matters: clearing NewPassword already empties RepeatPassword. The next line only
      // changes something when NewPassword was already empty and its setter returned early.
      Password = string.Empty;
      NewPassword = string.Empty;
      RepeatPassword = string.Empty;
    }
}
