/*
 * Backs an information popup. Init takes a GpmDocumentsConfigurePopup and copies its title,
 * content, OK text and four document labels into bindable properties. It also replaces OkCommand
 * so that tapping OK runs the caller's own command and then closes the popup. The configuration
 * object is kept in ConfigData so that the command reads it when tapped rather than when it is
 * built.
 */
namespace GalroVex.Mobile.App.PageModels.Gpm
{
    public class GpmDocumentsInfoPopUpPageModel : PopupBasePageModel
    {
        private GpmDocumentsConfigurePopup _configData;

        /// <summary>
        /// Held so that the OK command built in Init can reach the caller's command when it is
        /// tapped.
        /// </summary>
        private GpmDocumentsConfigurePopup ConfigData
        {
            get => _configData;
            set
            {
                // Equals covers reference and null checks, so assigning the same configuration
                // again raises no change notification.
                if (Equals(_configData, value))
                {
                    return;
                }

                _configData = value;
                RaisePropertyChanged(nameof(ConfigData));
            }
        }

        private string _passport;
        public string Passport
        {
            get => _passport;
            set
            {
                // Ordinal comparison means only an exact character match counts as unchanged; the
                // other three labels follow the same pattern.
                if (string.Equals(_passport, value, StringComparison.Ordinal))
                {
                    return;
                }

                _passport = value;
                RaisePropertyChanged(nameof(Passport));
            }
        }

        private string _identityCard;
        public string IdentityCard
        {
            get => _identityCard;
            set
            {
                if (string.Equals(_identityCard, value, StringComparison.Ordinal))
                {
                    return;
                }

                _identityCard = value;
                RaisePropertyChanged(nameof(IdentityCard));
            }
        }

        private string _drivingLicense;
        public string DrivingLicense
        {
            get => _drivingLicense;
            set
            {
                if (string.Equals(_drivingLicense, value, StringComparison.Ordinal))
                {
                    return;
                }

                _drivingLicense = value;
                RaisePropertyChanged(nameof(DrivingLicense));
            }
        }

        private string _samsungDidKarte;
        public string SamsungDidKarte
        {
            get => _samsungDidKarte;
            set
            {
                if (string.Equals(_samsungDidKarte, value, StringComparison.Ordinal))
                {
                    return;
                }

                _samsungDidKarte = value;
                RaisePropertyChanged(nameof(SamsungDidKarte));
            }
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            // Any other initData, including null, leaves every property at its default and leaves
            // OkCommand untouched.
            if (initData is GpmDocumentsConfigurePopup configData)
            {
                ConfigData                = configData;
                Title                     = ConfigData.Title;
                Content                   = ConfigData.Content;
                OkText                    = ConfigData.OkText;
                Passport                  = ConfigData.Passport;
                IdentityCard              = ConfigData.IdentityCard;
                DrivingLicense            = ConfigData.DrivingLicense;
                SamsungDidKarte           = ConfigData.SamsungDidKarte;

                // The caller's command gets null as its parameter and may itself be null, in which
                // case OK only closes. Close is awaited after Execute returns, so the caller's
                // synchronous work finishes before the popup goes away.
                OkCommand = new Command(async () =>
                                        {
                                            ConfigData?.OkCommand?.Execute(null);
                                            await Close();
                                        });
            }
        }
    }
}
