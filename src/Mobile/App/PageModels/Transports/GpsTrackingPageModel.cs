/*
 * Backs a page where the user turns GPS sharing on or off through a tappable icon. Init loads the
 * starting switch state from Fleet.IsAvailableGpsSwitchState and fills the explanatory labels,
 * while PostInitializeTranslations sets the title. Taps run GpsSwitchIconTapped, which uses
 * GpsSwitchIconIsTapped as a busy flag so that overlapping taps are dropped. Switching on must
 * pass a chain of checks before the state changes, and switching off clears the setting directly.
 * Close hands the final switch state back to the previous page model as the pop result.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace GalroVex.Mobile.App.PageModels.Transports
{
    public class GpsTrackingPageModel : BasePageModel
    {
        /// <summary>
        /// Read for the permission flags checked before switching on, and written whenever the
        /// telematics setting for order details changes.
        /// </summary>
        private readonly ISettingsRepository _settingsRepository;
        private string _gpsTrackingLabelText;
        private string _wantToShareMyGpsDataWithLkwZalviviaLabelText;
        private string _whyShouldIShareMyGpsDataWithLkwZalviviaLabelText;
        private string _betterDowntimeTrackingLabelText;
        private string _fewerQueriesLabelText;
        private string _betterPlanningOfRepeatOrdersLabelText;
        /// <summary>
        /// Backing value for the switch; GpsSwitchIcon is derived from it, so change it through the
        /// property to keep both notifications in step.
        /// </summary>
        private bool _gpsSwitchState;
        /// <summary>
        /// Re-entrancy guard for GpsSwitchIconTapped, true while a tap is being handled.
        /// </summary>
        private bool _gpsSwitchIconIsTapped;
        private ICommand _closeCommand;
        private Command _gpsSwitchIconTappedCommand;

        public string GpsTrackingLabelText
        {
            get => _gpsTrackingLabelText;
            set
            {
                // Ordinal comparison means text that differs only in case still counts as a change
                // and raises PropertyChanged; every text property below follows the same pattern.
                if (string.Equals(_gpsTrackingLabelText, value, StringComparison.Ordinal)) return;
                _gpsTrackingLabelText = value;
                RaisePropertyChanged();
            }
        }

        public string WantToShareMyGpsDataWithLkwZalviviaLabelText
        {
            get => _wantToShareMyGpsDataWithLkwZalviviaLabelText;
            set
            {
                if (string.Equals(_wantToShareMyGpsDataWithLkwZalviviaLabelText, value, StringComparison.Ordinal)) return;
                _wantToShareMyGpsDataWithLkwZalviviaLabelText = value;
                RaisePropertyChanged();
            }
        }

        public string WhyShouldIShareMyGpsDataWithLkwZalviviaLabelText
        {
            get => _whyShouldIShareMyGpsDataWithLkwZalviviaLabelText;
            set
            {
                if (string.Equals(_whyShouldIShareMyGpsDataWithLkwZalviviaLabelText, value, StringComparison.Ordinal)) return;
                _whyShouldIShareMyGpsDataWithLkwZalviviaLabelText = value;
                RaisePropertyChanged();
            }
        }

        public string BetterDowntimeTrackingLabelText
        {
            get => _betterDowntimeTrackingLabelText;
            set
            {
                if (string.Equals(_betterDowntimeTrackingLabelText, value, StringComparison.Ordinal)) return;
                _betterDowntimeTrackingLabelText = value;
                RaisePropertyChanged();
            }
        }

        public string FewerQueriesLabelText
        {
            get => _fewerQueriesLabelText;
            set
            {
                if (string.Equals(_fewerQueriesLabelText, value, StringComparison.Ordinal)) return;
                _fewerQueriesLabelText = value;
                RaisePropertyChanged();
            }
        }

        public string BetterPlanningOfRepeatOrdersLabelText
        {
            get => _betterPlanningOfRepeatOrdersLabelText;
            set
            {
                if (string.Equals(_betterPlanningOfRepeatOrdersLabelText, value, StringComparison.Ordinal)) return;
                _betterPlanningOfRepeatOrdersLabelText = value;
                RaisePropertyChanged();
            }
        }

        public bool GpsSwitchState
        {
            get => _gpsSwitchState;
            set
            {
                if (_gpsSwitchState == value)
                {
                    return;
                }

                _gpsSwitchState = value;

                // GpsSwitchIcon has no setter, so its change notice has to be raised here whenever
                // the state flips, otherwise a bound icon would keep showing the old image.
                RaisePropertyChanged(nameof(GpsSwitchIcon));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Maps the state to an image name; the same string is also sent as the status value in the
        /// event logged after each completed tap.
        /// </summary>
        public string GpsSwitchIcon => GpsSwitchState == false ? "gps_off" : "gps_on";

        public bool GpsSwitchIconIsTapped
        {
            get => _gpsSwitchIconIsTapped;
            set
            {
                if (_gpsSwitchIconIsTapped == value) return;
                _gpsSwitchIconIsTapped = value;
                RaisePropertyChanged();
            }
        }

        public ICommand CloseCommand
        {
            get => _closeCommand;
            set
            {
                if (Equals(_closeCommand, value)) return;
                _closeCommand = value;
                RaisePropertyChanged();
            }
        }

        public Command GpsSwitchIconTappedCommand
        {
            get => _gpsSwitchIconTappedCommand;
            set
            {
                if (Equals(_gpsSwitchIconTappedCommand, value)) return;
                _gpsSwitchIconTappedCommand = value;
                RaisePropertyChanged();
            }
        }

        public GpsTrackingPageModel(ISettingsRepository settingsRepository)
        {
            _settingsRepository = settingsRepository;

            CloseCommand = new Command(Close);
            // The lambda awaits the handler, and GpsSwitchIconTapped catches its own exceptions.
            GpsSwitchIconTappedCommand = new Command(async () => await GpsSwitchIconTapped());
        }

        /// <summary>
        /// The switch state is awaited first, so the five labels below are assigned only after that
        /// lookup completes; as an async void override, its caller does not wait for them.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            GpsSwitchState = await GalroVex.Mobile.App.Helpers.Fleet.IsAvailableGpsSwitchState();

            WantToShareMyGpsDataWithLkwZalviviaLabelText = TranslationsService.Translate("ich_moechte_gpsdaten_lkwnbspwalter_teilen");
            WhyShouldIShareMyGpsDataWithLkwZalviviaLabelText = TranslationsService.Translate("warum_meine_gpsdaten_lkwnbspwalter_teilen");
            BetterDowntimeTrackingLabelText = TranslationsService.Translate("besseres_standzeitentracking");
            FewerQueriesLabelText = TranslationsService.Translate("weniger_rueckfragen_automatische_ankunfts_abfahrtzeiterfassu");
            BetterPlanningOfRepeatOrdersLabelText = TranslationsService.Translate("bessere_planbarkeit_der_folgeauftraege");

        }

        protected override void PostInitializeTranslations()
        {
            base.PostInitializeTranslations();

            // Only the title label is set here; the other labels are filled in Init.
            GpsTrackingLabelText = TranslationsService.Translate("gps_tracking");
        }

        private async Task GpsSwitchIconTapped()
        {
            // Drops a tap while an earlier one is still running, for example a double tap while
            // the first is awaiting the repository.
            if (GpsSwitchIconIsTapped) return;

            GpsSwitchIconIsTapped = true;

            try
            {
                // Switching on (state currently false): each check below can end the sequence
                // early and leave the switch off.
                if (!GpsSwitchState)
                {
                    // A false result ends the tap with no state change and no logged event,
                    // because the return skips the logging below.
                    var isEnabled = await Helpers.Fleet.CheckGuestTelematicsStatusOnGpsSwitchOn();
                    if (!isEnabled)
                    {
                        // Early returns skip the flag reset at the end of the method, so each one
                        // clears the busy flag itself.
                        GpsSwitchIconIsTapped = false;
                        return;
                    }

                    await Fleet.EnableGpsLocation(GpsSwitchIconTappedCommand);

                    // On Android only, a false stored compliance flag stops here, after
                    // EnableGpsLocation has already run.
                    if (DeviceInfo.Platform == DevicePlatform.Android && !await _settingsRepository.GetIsAllowedGoogleComplianceLocationAsync())
                    {
                        GpsSwitchIconIsTapped = false;
                        return;
                    }

                    // When GPS is not allowed, the switch stays off but the event below is still
                    // logged, with gps_off.
                    if (await _settingsRepository.GetGpsAllowed())
                    {
                        await _settingsRepository.SetTelematicsForOrderDetailsAllowed(true);

                        // The new state is read again from Fleet.IsAvailableGpsSwitchState instead
                        // of being set to true, so it can still come out false.
                        var isAvailableGpsSwitchState = await Helpers.Fleet.IsAvailableGpsSwitchState();
                        GpsSwitchState = isAvailableGpsSwitchState;

                        // Guest login sessions skip SetListsForPushGps.
                        if (!App.IsGuestLoginSession) {
                            await Fleet.SetListsForPushGps();
                        }
                    }
                }
                else
                {
                    // Switching off needs no checks: the setting is cleared and the switch is
                    // turned off directly.
                    await _settingsRepository.SetTelematicsForOrderDetailsAllowed(false);
                    GpsSwitchState = false;                    
                }

                // Logs the resulting icon name, so the event records the state after the tap; for
                // example, gps_on is sent only when the re-read state came back true.
                App.Firebase.LogEvent("WGS_gps_tracker", new Parameter("WGS_gps_status", GpsSwitchIcon));

            }
            catch (Exception exc)
            {
                // After the error is handled, execution falls through to clear the busy flag, so a
                // failed tap does not leave the icon blocked.
                await HandleException(exc, true);
            }

            GpsSwitchIconIsTapped = false;
        }

        private void Close()
        {
            // The pop is queued on the main thread, so Close returns without waiting for
            // navigation.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // The current boolean is wrapped in a GpsSwitchState object as the pop result, so
                // the previous page model receives the final choice.
                var pageResult = new GpsSwitchState(GpsSwitchState);

                await CoreMethods.PopPageModel(pageResult, true, false);                
            });
        }
    }
}
