/*
 * Popup page model that asks for location permission. It shows a translated title, a description
 * and allow/deny labels. Init wires the Ok and Cancel commands to the commands in the caller's
 * ConfigurePopup. Each command runs the caller's action and then closes the popup.
 */
using System;
using GalroVex.Mobile.App.Helpers;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.PageModels.LocationPermissions
{
    public class LocationPermissionPopUpPageModel : PopupBasePageModel
    {
        #region Props

        private string _labelTitleText;
        public string LabelTitleText
        {
            get => _labelTitleText;
            set
            {
                if (string.Equals(_labelTitleText, value, StringComparison.Ordinal)) { return; }
                _labelTitleText = value;
                RaisePropertyChanged(nameof(LabelTitleText));
            }
        }

        private string _labelDescriptionText;
        public string LabelDescriptionText
        {
            get => _labelDescriptionText;
            set
            {
                if (string.Equals(_labelDescriptionText, value, StringComparison.Ordinal)) { return; }
                _labelDescriptionText = value;
                RaisePropertyChanged(nameof(LabelDescriptionText));
            }
        }

        private string _labelAllowText;
        public string LabelAllowText
        {
            get => _labelAllowText;
            set
            {
                if (string.Equals(_labelAllowText, value, StringComparison.Ordinal)) { return; }
                _labelAllowText = value;
                RaisePropertyChanged(nameof(LabelAllowText));
            }
        }

        private string _labelNotAllowText;
        public string LabelNotAllowText
        {
            get => _labelNotAllowText;
            set
            {
                if (string.Equals(_labelNotAllowText, value, StringComparison.Ordinal)) { return; }
                _labelNotAllowText = value;
                RaisePropertyChanged(nameof(LabelNotAllowText));
            }
        }
        #endregion
        /// <summary>
        /// Commands are replaced only when initData is a ConfigurePopup. Any other value, including
        /// null, leaves OkCommand and CancelCommand as the base class set them.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            if (initData is ConfigurePopup config)
            {
                CancelCommand = new Command(async () =>
                {
                    // The caller's command runs first; null is checked with ?. before executing.
                    // The popup is closed afterwards, so the caller's action executes before Close
                    // is awaited.
                    config.CancelCommand?.Execute(null);
                    await Close();
                });

                // Same order as Cancel: the caller's OkCommand, if any, runs first, then the popup
                // closes.
                OkCommand = new Command(async () =>
                {
                    config?.OkCommand?.Execute(null);
                    await Close();
                });
            }
        }

        protected override void PostInitializeTranslations()
        {
            // The base translations are applied before this popup's own labels are set.
            base.PostInitializeTranslations();
            GetTranslations();
        }

        private void GetTranslations()
        {
            LabelTitleText = TranslationsService.Translate(TranslationKeys.RequestYourLocationData);
            // Three translated sentences are joined with single spaces into one description
            // string.
            LabelDescriptionText = $"{TranslationsService.Translate(TranslationKeys.GalroVexNeedsAccessToYourLocation)} " +
                $"{TranslationsService.Translate(TranslationKeys.GPSTrackingOnlyTakesPlaceDuringTransport)} " +
                $"{TranslationsService.Translate(TranslationKeys.MoreInformationOnDataProtection)}";
            LabelAllowText = TranslationsService.Translate(TranslationKeys.Allow);
            LabelNotAllowText = TranslationsService.Translate(TranslationKeys.DoNotAllow);
        }
    }
}
