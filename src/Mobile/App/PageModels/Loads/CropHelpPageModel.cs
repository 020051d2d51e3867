/*
 * Popup page model that shows a translated title and three upper-cased translated labels, and
 * whose Ok command closes the popup.
 */
using System;
using GalroVex.Mobile.App.Helpers;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.PageModels.Loads
{
    public class CropHelpPageModel : PopupBasePageModel
    {
        #region Properties

        private string _first;
        public string First
        {
            get => _first;
            set
            {
                // The ordinal comparison makes re-assigning the same text a no-op, so no
                // PropertyChanged event is raised. The same pattern is used for Second and Third.
                if (string.Equals(_first, value, StringComparison.Ordinal))
                    return;

                _first = value;

                RaisePropertyChanged(nameof(First));
            }
        }

        private string _second;
        public string Second
        {
            get => _second;
            set
            {
                if (string.Equals(_second, value, StringComparison.Ordinal))
                    return;

                _second = value;

                RaisePropertyChanged(nameof(Second));
            }
        }

        private string _third;
        public string Third
        {
            get => _third;
            set
            {
                if (string.Equals(_third, value, StringComparison.Ordinal))
                    return;

                _third = value;

                RaisePropertyChanged(nameof(Third));
            }
        }
        #endregion

        public CropHelpPageModel()
        {
            OkCommand = new Command(Ok);
        }

        protected override void PostInitializeTranslations()
        {
            // The base runs first. Then the title, Ok text and the three labels are filled in.
            // ToUpper uses the current culture and would throw NullReferenceException if Translate
            // returned null.
            base.PostInitializeTranslations();
            OkText = TranslationsService.Translate(TranslationKeys.Ok);
            Title = TranslationsService.Translate(TranslationKeys.ProcessingMode);
            First = TranslationsService.Translate(TranslationKeys.Enlarge).ToUpper();
            Second = TranslationsService.Translate(TranslationKeys.Reduce).ToUpper();
            Third = TranslationsService.Translate(TranslationKeys.Rotate).ToUpper();
        }

        /// <summary>
        /// Declared async void so it can be passed straight to Command as an Action. The two flags
        /// are passed through to PopPageModel unchanged.
        /// </summary>
        private async void Ok()
        {
            await CoreMethods.PopPageModel(true, false);
        }
    }
}
