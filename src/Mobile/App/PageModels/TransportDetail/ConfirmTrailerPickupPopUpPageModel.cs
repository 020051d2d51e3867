/*
 * Popup asking the driver to also confirm a trailer pickup milestone. Confirming posts the
 * milestone action stamped with the current time in the milestone's zone, then leaves the same way
 * as declining: this popup is closed and the page model below is popped with the trailer check
 * report type. Failures while posting go to the transport detail view model.
 */
using Microsoft.Maui.Controls;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;

namespace GalroVex.Mobile.App.PageModels.TransportDetail;

public class ConfirmTrailerPickupPopUpPageModel : PopupBasePageModel
{
    private readonly ISeltarelService _seltarelService;
    private string _leistungId;
    private MilestoneDetail _milestoneDetail;
    private string _confirmTrailerPickupMilestoneActionArt;
    private string _subtitle;

    public string Subtitle
    {
        get => _subtitle;
        set
        {
            if (string.Equals(_subtitle, value, StringComparison.Ordinal))
            {
                return;
            }

            _subtitle = value;
            RaisePropertyChanged(nameof(Subtitle));
        }
    }

    public ConfirmTrailerPickupPopUpPageModel(
        ISeltarelService seltarelService)
    {
        _seltarelService = seltarelService;
        Title = TranslationsService.Translate("traileraufnahme_bestaetigen__46531");
        Subtitle = TranslationsService.Translate("moechten_traileraufnahme_ebenfalls_bestaetigen");
        OkText = TranslationsService.Translate("ja_jetzt_aktueller_uhrzeit_bestaetigen");
        CancelText = TranslationsService.Translate("spaeter_bestaetigen");

        // These commands survive Init, because the base Init only replaces commands when it
        // receives a ConfigurePopup, and this popup receives an object array.
        OkCommand = new Command(async () =>
        {
            await Ok();
        });

        CancelCommand = new Command(async () => 
        { 
            await Cancel();
        });
    }

    public override void Init(object initData)
    {
        base.Init(initData);

        // Expects an array holding the service id, the MilestoneDetail and the milestone action
        // type, in that order.
        var arrayInitData = initData as object[];
        _leistungId = arrayInitData[0]?.ToString();
        _milestoneDetail = (MilestoneDetail)arrayInitData[1];
        _confirmTrailerPickupMilestoneActionArt = arrayInitData[2]?.ToString();
    }

    private async Task Ok()
    {
        try
        {
            PrepareServiceCallUi();

            var currentDate = Helpers.TransportDetail.GetMilestoneZoneDateTime(
                _milestoneDetail.Zeitzone);
            // Formatted with the invariant culture and no offset, so 14:05 in the milestone zone
            // is sent with a time part of T14:05:00.
            var currentDateString = currentDate.ToString(
                "yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            await _seltarelService.PostMilestoneAction(
                _leistungId,
                _milestoneDetail.MilestoneId,
                _confirmTrailerPickupMilestoneActionArt,
                currentDateString);
            // Success reuses the decline path so both exits leave navigation in the same state.
            await Cancel();
        }
        catch (Exception ex)
        {
            await _milestoneDetail.TransportDetailViewModel.HandleMilestoneDetailError(ex);
        }
        finally
        {
            FinishServiceCallUi();
        }
    }

    private async Task Cancel()
    {
        await Close();
        // Close has already popped this popup; the PopPageModel below pops again, passing
        // TrailerCheck to the page model being returned to.
        Helpers.Transports.RemoveTrailerCheckPageFromNavigation();

        var param = Constants.ReportType.TrailerCheck;
        await CoreMethods.PopPageModel(param);
    }
}
