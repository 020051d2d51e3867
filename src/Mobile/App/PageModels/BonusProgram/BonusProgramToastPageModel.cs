/*
 * Runs a popup toast that reports the result of a bonus-point activity. Init takes a string array
 * holding an outcome key and a reward count. From these it picks the title text, the detail text
 * and the status colour, and it logs an analytics event when points were earned. When the view
 * appears, the toast fades in, stays up for about eight seconds, then fades out and closes the
 * popup. The close command can end it sooner, and the IsClosedToast flag makes sure the fade-out
 * and Close run only once.
 */
using System;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Services;
using GalroVex.Shared.Models.Zalnorio;
using Microsoft.Maui.Controls.Shapes;

namespace GalroVex.Mobile.App.PageModels.BonusProgram
{
    public class BonusProgramToastPageModel : PopupBasePageModel
    {
        /// <summary>
        /// When points were earned this holds an ActivityKey name; otherwise it holds a reason code
        /// from the no-reward branch.
        /// </summary>
        private string _key;
        /// <summary>
        /// A value of zero or less selects the no-reward texts and colour and skips the analytics
        /// event.
        /// </summary>
        private int _rewards;
        private Color statusMessageColor;
        private string activityKeyLabelText1;
        private string activityKeyLabelText2;
        /// <summary>
        /// ShowToast and CloseToast animate this border, so it must be set before the view appears.
        /// </summary>
        private Border toast;
        private ICommand closeCommand;
        private bool isClosedToast;

        /// <summary>
        /// Each property setter returns early on an equal value, so bindings only get
        /// PropertyChanged for a real change.
        /// </summary>
        public Color StatusMessageColor
        {
            get => statusMessageColor;
            set
            {
                if (Equals(statusMessageColor, value))
                    return;
                statusMessageColor = value;
                RaisePropertyChanged(nameof(StatusMessageColor));
            }
        }

        public string ActivityKeyLabelText1
        {
            get => activityKeyLabelText1;
            set
            {
                if (string.Equals(activityKeyLabelText1, value, StringComparison.Ordinal))
                    return;
                activityKeyLabelText1 = value;
                RaisePropertyChanged(nameof(ActivityKeyLabelText1));
            }
        }

        public string ActivityKeyLabelText2
        {
            get => activityKeyLabelText2;
            set
            {
                if (string.Equals(activityKeyLabelText2, value, StringComparison.Ordinal))
                    return;
                activityKeyLabelText2 = value;
                RaisePropertyChanged(nameof(ActivityKeyLabelText2));
            }
        }

        public Border Toast
        {
            get => toast;
            set
            {
                if (Equals(toast, value))
                    return;
                toast = value;
                RaisePropertyChanged(nameof(Toast));
            }
        }

        public ICommand CloseCommand
        {
            get => closeCommand;
            set
            {
                if (Equals(closeCommand, value))
                    return;
                closeCommand = value;
                RaisePropertyChanged(nameof(CloseCommand));
            }
        }

        public bool IsClosedToast
        {
            get => isClosedToast;
            set
            {
                if (isClosedToast == value)
                    return;
                isClosedToast = value;
                RaisePropertyChanged(nameof(IsClosedToast));
            }
        }

        public BonusProgramToastPageModel()
        {
            // The async lambda runs without being awaited by the Command, and CloseToast's flag
            // guards against repeated taps.
            CloseCommand = new Command(
                async () => { await CloseToast(); }
            );
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            // Element 0 is the key and element 1 is a decimal integer string, e.g. {"DOC_UPLOAD",
            // "15"} gives key DOC_UPLOAD and 15 points.
            var data = initData as string[];
            _key = data[0];
            _rewards = Convert.ToInt32(data[1]);

            // This must run after _key and _rewards are set, because both drive which texts are
            // chosen.
            GetTranslations();

            if (_rewards > 0)
            {
                Analytics.LogFirebaseEventWGSTruckerPoints(_rewards, _key);
            }
        }

        protected override async Task OnViewAppeared()
        {
            await ShowToast();
        }

        private void GetTranslations()
        {
            if (_rewards > 0)
            {
                ActivityKeyLabelText1 = GetToastTitle(_rewards);

                // Keys are matched against enum member names with exact, case-sensitive string
                // equality. An unlisted key leaves ActivityKeyLabelText2 at its current value.
                if (_key == ActivityKey.DOC_UPLOAD.ToString())
                {
                    ActivityKeyLabelText2 = TranslationsService.Translate("fuer_den_frachtdokumenteupload");
                }
                else if (_key == ActivityKey.GPS_ACTIVATION.ToString())
                {
                    ActivityKeyLabelText2 = TranslationsService.Translate("fuer_das_uebermitteln_von_gpssignalen");
                }
                else if (_key == ActivityKey.TRAILER_CHECK.ToString())
                {
                    ActivityKeyLabelText2 = TranslationsService.Translate("fuer_die_durchfuehrung_des_trailerchecks");
                }
                else if (_key == ActivityKey.LOAD_SECURITY.ToString())
                {
                    ActivityKeyLabelText2 = TranslationsService.Translate("fuer_die_dokumentation_der_ladungssicherung");
                }
                else if (_key == ActivityKey.PROFILE_COMPLETION.ToString())
                {
                    ActivityKeyLabelText2 = TranslationsService.Translate("fuer_das_vervollstaendigen_des_profils");
                }

                StatusMessageColor = Colors.SuccessStrong;
            }
            else
            {
                // Every outcome without points shares this title; only the detail line differs by
                // reason.
                ActivityKeyLabelText1 = TranslationsService.Translate("leider_keine_truckerpoints_erhalten");

  
                // Reason codes come either as literal strings or as TbsGeneralError member names.
                // Any other key clears the detail line to an empty string.
                if (_key == "TRAILERCHECK_NOT_REQUIRED")
                {
                    ActivityKeyLabelText2 = TranslationsService.Translate("transport_trailercheck_notwendig");
                }
                else if (_key == "LASI_NOT_REQUIRED")
                {
                    ActivityKeyLabelText2 = TranslationsService.Translate("transport_keine_dokumentation_ladungssicherung_not");
                }
                else if (_key == TbsGeneralError.UniquePerJob.ToString())
                {
                    ActivityKeyLabelText2 = TranslationsService.Translate("aktion_fuer_diesen_transport_belohnt");
                }
                else if (_key == TbsGeneralError.MonthlyLimitReached.ToString())
                {
                    ActivityKeyLabelText2 = TranslationsService.Translate("das_monatliche_maximum_wurde_erreicht");
                }
                else if (_key == TbsGeneralError.OutOfValidInterval.ToString())
                {
                    ActivityKeyLabelText2 = TranslationsService.Translate("upload_transport_erfolgte_innerhalb_zeitvorgabe");
                }
                else if (_key == "ACTIVITY_ALREADY_REWARDED")
                {
                    ActivityKeyLabelText2 =
                        TranslationsService.Translate("aktion_belohnt_gratuliere_vollstaendiges_profil");
                }
                else
                {
                    ActivityKeyLabelText2 = string.Empty;
                }

                StatusMessageColor = Colors.BonusProgramAlreadyRewarded;
            }
        }

        private async Task ShowToast()
        {
            // The toast fades from its current opacity to fully visible over 2000 ms.
            await Toast.FadeTo(1, 2000, Easing.Linear);

            // These are eight one-second waits, so the toast stays up about 8 s. With both fades
            // that is roughly 12 s in all.
            for (var i = 0; i < 8; i++)
            {
                await Task.Delay(1000);
            }

            // The timed close goes through the same guard as the close command, so whichever comes
            // first wins.
            await CloseToast();
        }

        private async Task CloseToast()
        {
            if (IsClosedToast == false)
            {
                // The flag is set before the first await, so a second call during the 2000 ms
                // fade-out sees true and returns without calling Close again.
                IsClosedToast = true;
                await Toast.FadeTo(0, 2000, Easing.Linear);
                await Close();
            }
        }

        /// <summary>
        /// Replaces the span from the first '$' to the last '$' with the point count. For example,
        /// "got $n$ points" with 25 becomes "got 25 points".
        /// </summary>
        private string GetToastTitle(int rewards)
        {
            string title = TranslationsService.Translate("anzahl_truckerpoints_erhalten");
            int startIndex = title.IndexOf("$", StringComparison.Ordinal);
            int endIndex = title.LastIndexOf("$", StringComparison.Ordinal);

            // With a single '$', startIndex equals endIndex and the placeholder is just "$". With
            // no '$', the title comes back untranslated by any substitution.
            if (startIndex >= 0 && endIndex >= 0)
            {
                var placeHolder = title.Substring(startIndex, endIndex - startIndex + 1);
                // Replace swaps every occurrence of the placeholder text, not only the first one.
                title = title.Replace(placeHolder, Math.Abs(rewards).ToString());
            }

            return title;
        }
    }
}
