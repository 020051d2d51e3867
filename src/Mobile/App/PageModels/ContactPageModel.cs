/*
 * Shows one ContactPartner that arrives through Init: the full name plus landline, mobile and
 * email, each shown only when its value is non-empty. The caption texts come from translation keys
 * in PostInitializeTranslations. The dial and email commands open the platform dialer or email
 * composer. They log an analytics event only after the open succeeds, and they write any exception
 * to the console instead of letting it propagate. Close pops the page on the main thread.
 */
using System.Windows.Input;
using GalroVex.Shared.Models.Transports;
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.PageModels.Transports
{
    public class ContactPageModel : BasePageModel
    {
        #region Fields
        /// <summary>
        /// Only Init sets this. If Init receives null, it stays null and no display property is
        /// filled. The dial methods read numbers from this field, not from the Landline and Mobile
        /// properties.
        /// </summary>
        private ContactPartner _contactPartner;
        #endregion

        #region Properties
        private string _yourContactLabelText;
        public string YourContactLabelText
        {
            get => _yourContactLabelText;
            set
            {
                if (string.Equals(_yourContactLabelText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _yourContactLabelText = value;
                RaisePropertyChanged(nameof(YourContactLabelText));
            }
        }

        private string _contactName;
        public string ContactName
        {
            get => _contactName;
            set
            {
                if (string.Equals(_contactName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _contactName = value;
                RaisePropertyChanged(nameof(ContactName));
            }
        }

        private string _landlineLabelText;
        public string LandlineLabelText
        {
            get => _landlineLabelText;
            set
            {
                if (string.Equals(_landlineLabelText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _landlineLabelText = value;
                RaisePropertyChanged(nameof(LandlineLabelText));
            }
        }

        private string _landline;
        public string Landline
        {
            get => _landline;
            set
            {
                if (string.Equals(_landline, value, StringComparison.Ordinal))
                {
                    return;
                }
                _landline = value;
                RaisePropertyChanged(nameof(Landline));
            }
        }

        private bool _isVisibleLandline;
        public bool IsVisibleLandline
        {
            get => _isVisibleLandline;
            set
            {
                // Value comparison, so setting the same visibility again raises no
                // PropertyChanged.
                if (_isVisibleLandline == value)
                {
                    return;
                }
                _isVisibleLandline = value;
                RaisePropertyChanged(nameof(IsVisibleLandline));
            }
        }

        private string _mobileLabelText;
        public string MobileLabelText
        {
            get => _mobileLabelText;
            set
            {
                if (string.Equals(_mobileLabelText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _mobileLabelText = value;
                RaisePropertyChanged(nameof(MobileLabelText));
            }
        }

        private string _mobile;
        public string Mobile
        {
            get => _mobile;
            set
            {
                if (string.Equals(_mobile, value, StringComparison.Ordinal))
                {
                    return;
                }
                _mobile = value;
                RaisePropertyChanged(nameof(Mobile));
            }
        }

        private bool _isVisibleMobile;
        public bool IsVisibleMobile
        {
            get => _isVisibleMobile;
            set
            {
                if (_isVisibleMobile == value)
                {
                    return;
                }
                _isVisibleMobile = value;
                RaisePropertyChanged(nameof(IsVisibleMobile));
            }
        }

        private string _emailLabelText;
        public string EmailLabelText
        {
            get => _emailLabelText;
            set
            {
                if (string.Equals(_emailLabelText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _emailLabelText = value;
                RaisePropertyChanged(nameof(EmailLabelText));
            }
        }

        private string _emailAddress;
        public string EmailAddress
        {
            get => _emailAddress;
            set
            {
                if (string.Equals(_emailAddress, value, StringComparison.Ordinal))
                {
                    return;
                }
                _emailAddress = value;
                RaisePropertyChanged(nameof(EmailAddress));
            }
        }

        private bool _isVisibleEmail;
        public bool IsVisibleEmail
        {
            get => _isVisibleEmail;
            set
            {
                if (_isVisibleEmail == value)
                {
                    return;
                }
                _isVisibleEmail = value;
                RaisePropertyChanged(nameof(IsVisibleEmail));
            }
        }

        private ICommand _myCloseCommand;
        public ICommand CloseCommand
        {
            get => _myCloseCommand;
            set
            {
                if (Equals(_myCloseCommand, value))
                {
                    return;
                }
                _myCloseCommand = value;
                RaisePropertyChanged(nameof(CloseCommand));
            }
        }

        private ICommand _landlineDialCommand;
        public ICommand LandlineDialCommand
        {
            get => _landlineDialCommand;
            set
            {
                if (Equals(_landlineDialCommand, value))
                {
                    return;
                }
                _landlineDialCommand = value;
                RaisePropertyChanged(nameof(LandlineDialCommand));
            }
        }

        private ICommand _mobileDialCommand;
        public ICommand MobileDialCommand
        {
            get => _mobileDialCommand;
            set
            {
                if (Equals(_mobileDialCommand, value))
                {
                    return;
                }
                _mobileDialCommand = value;
                RaisePropertyChanged(nameof(MobileDialCommand));
            }
        }

        private ICommand _sendEmailCommand;
        public ICommand SendEmailCommand
        {
            get => _sendEmailCommand;
            set
            {
                if (Equals(_sendEmailCommand, value))
                {
                    return;
                }
                _sendEmailCommand = value;
                RaisePropertyChanged(nameof(SendEmailCommand));
            }
        }
        #endregion

        #region Constructors & destructors
        /// <summary>
        /// Each command is created once here. SendEmail is wrapped in an async lambda so the
        /// Action-based Command can start it; SendEmail catches every exception itself, so none
        /// escapes the fire-and-forget call.
        /// </summary>
        public ContactPageModel()
        {
            CloseCommand = new Command(Close);
            LandlineDialCommand = new Command(LandlineDial);
            MobileDialCommand = new Command(MobileDial);
            SendEmailCommand = new Command(async () => await SendEmail());
        }
        public override void Init(object initData)
        {
            base.Init(initData);

            // The hard cast throws InvalidCastException for anything that is not a ContactPartner.
            // A null initData leaves any earlier partner in place.
            if (initData != null)
            {
                _contactPartner = (ContactPartner)initData;
            }

            if (_contactPartner != null)
            {
                // String concatenation treats null as empty. For example, FirstName "A" with
                // LastName null gives "A ", and two null names give a single space.
                ContactName = _contactPartner.FirstName + " " + _contactPartner.LastName;
                Landline = _contactPartner.Phone;
                // Visibility follows the partner's raw value. A Phone of "" or null hides the
                // landline row, while a whitespace-only Phone still shows it.
                IsVisibleLandline = !string.IsNullOrEmpty(_contactPartner.Phone);
                Mobile = _contactPartner.Mobile;
                IsVisibleMobile = !string.IsNullOrEmpty(_contactPartner.Mobile);
                EmailAddress = _contactPartner.Email;
                IsVisibleEmail = !string.IsNullOrEmpty(_contactPartner.Email);
            }
        }
        #endregion

        #region Methods
        protected override void PostInitializeTranslations()
        {
            base.PostInitializeTranslations();

            // PostInitializeTranslations is an override, so these captions are set from
            // translation keys rather than in the constructor.
            YourContactLabelText = TranslationsService.Translate("ihr_kontakt");
            LandlineLabelText = TranslationsService.Translate("festnetz");
            MobileLabelText = TranslationsService.Translate("mobil");
            EmailLabelText = TranslationsService.Translate("e_mail");

        }

        private void LandlineDial()
        {
            try
            {
                // If _contactPartner is null, the NullReferenceException lands in the general
                // catch. The analytics line below runs only when Open returns without throwing.
                PhoneDialer.Open(_contactPartner.Phone);
                Analytics.LogFirebaseEventWGSActionContact(@channel: "phone", @action: "call");
            }
            catch (ArgumentNullException argumentNullException)
            {
                // The specific catches log the same way as the general one; nothing is rethrown
                // and the user sees no error.
                Console.WriteLine($"Error: {argumentNullException.Message}");
            }
            catch (FeatureNotSupportedException featureNotSupportedException)
            {
                Console.WriteLine($"Error: {featureNotSupportedException.Message}");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error: {ex.Message}");
            }
        }

        private void MobileDial()
        {
            try
            {
                // Same flow as LandlineDial, but it uses the partner's Mobile value and logs the
                // "mobile" channel.
                PhoneDialer.Open(_contactPartner.Mobile);
                Analytics.LogFirebaseEventWGSActionContact(@channel: "mobile", @action: "call");
            }
            catch (ArgumentNullException argumentNullException)
            {
                Console.WriteLine($"Error: {argumentNullException.Message}");
            }
            catch (FeatureNotSupportedException featureNotSupportedException)
            {
                Console.WriteLine($"Error: {featureNotSupportedException.Message}");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error: {ex.Message}");
            }
        }

        private async Task SendEmail()
        {
            try
            {
                // The recipient comes from the EmailAddress property, which Init filled from the
                // partner's Email. A null address becomes a one-item list holding null.
                var message = new EmailMessage
                {
                    To = new List<string> { EmailAddress },
                };
                // The analytics event is logged only if composing does not throw; the method does
                // not check whether the mail was actually sent.
                await Email.ComposeAsync(message);
                Analytics.LogFirebaseEventWGSActionContact(@channel: "email", @action: "message");
            }
            catch (FeatureNotSupportedException featureNotSupportedException)
            {
                Console.WriteLine($"Error: {featureNotSupportedException.Message}");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error: {ex.Message}");
            }
        }

        private void Close()
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // Called with no arguments, unlike the two-argument pop used by the survey page.
                await this.CoreMethods.PopPageModel();
            });
        }
        #endregion
    }
}
