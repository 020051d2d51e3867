/*
 * Holds the display state for one milestone of a transport and for each action under it, as plain
 * MAUI-bindable data. MilestoneDetail carries location, time-window, ETA, trailer, load-security
 * and mandatory-action flags, plus a list of MilestoneAction items and a reference back to the
 * owning TransportDetailViewModel. Only two MilestoneAction properties compute anything: the
 * description's visibility and the title colour that follows from it. Neither class raises
 * property-change notifications, so bindings show only values set before the view reads them.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Collections.Generic;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using Seltarel = GalroVex.Shared.Models.Seltarel;

namespace GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail
{
    /// <summary>
    /// Every member is an auto-property with no validation, so callers must keep related fields
    /// consistent, such as each IsAvailable flag with the text it guards.
    /// </summary>
    public class MilestoneDetail
    {
        public int Id { get; set; }
        public string TransportId { get; set; }
        public string LeistungId { get; set; }
        public string MilestoneId { get; set; }
        public string Type { get; set; }
        public string FirebaseMilestoneType { get; set; }
        public Seltarel.AktionsKategorien ActionCategory { get; set; }
        public Seltarel.Status Status { get; set; }
        public string Company { get; set; }
        public string AddressId { get; set; }
        public string CityAddress { get; set; }
        public string StreetAddress { get; set; }
        public string Coordinates { get; set; }
        /// <summary>
        /// These are nullable and kept apart from the Coordinates string, and nothing here derives
        /// one from the other, so a missing position stays null rather than zero.
        /// </summary>
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }

        public string Icon { get; set; }

        public bool IsAvailablePlannedTimeRange { get; set; }
        public bool IsAvailableClosingTimeRange { get; set; }
        public bool IsAvailableTrailerReadyTimeRange { get; set; }
        public bool IsAvailableTimeRange { get; set; }
        public string TimeRangeIcon { get; set; }
        public string TimeRange { get; set; }
        public bool IsUnknownTimeRange { get; set; }

        public bool IsAvailableEtaTimeRange { get; set; }
        public string EtaTimeRange { get; set; }
        public Seltarel.Details EtaDetails { get; set; }
        public Color EtaTimeRangeColor { get; set; }
        public bool IsUnknownEtaTimeRange { get; set; }

        public bool IsVisibleMilestoneMetaSubmit { get; set; }
        public bool IsVisibleMilestoneMetaReset { get; set; }
        /// <summary>
        /// This is the only flag that starts as true, so the trailer-check confirmation shows
        /// unless a caller hides it; every other bool starts false.
        /// </summary>
        public bool IsVisibleTrailerCheckOk { get; set; } = true;

        public bool IsAvailableTrailerStatus { get; set; }
        public string TrailerStatus { get; set; }
        public string Zeitzone { get; set; }
        public Color TrailerStatusColor { get; set; }

        public SolidColorBrush StorylineSolidColor1 { get; set; }
        public SolidColorBrush StorylineSolidColor2 { get; set; }

        public bool IsVisibleStoryline { get; set; }
        public bool IsVisibleDivider { get; set; }

        /// <summary>
        /// This list stays null until assigned, so code that loops over it on a new instance must
        /// check for null first.
        /// </summary>
        public List<MilestoneAction> MilestoneActions { get; set; }

        /// <summary>
        /// This back-reference makes each milestone share state with its view model, and a
        /// milestone kept elsewhere also keeps that view model alive.
        /// </summary>
        public TransportDetailViewModel TransportDetailViewModel { get; set; }
        public Seltarel.FreightDocumentStatusResponse FreightDocumentStatusResponse { get; set; }
        public TrailerCheckStatus TrailerCheckStatus { get; set; }
        public LoadSecurityStatus LoadSecurityStatus { get; set; }

        public bool IsLasiAvailable { get; set; }
        /// <summary>
        /// MilestoneAction has its own IsLasiSubmited and LasiTimestamp, and no code here copies
        /// values between the two classes.
        /// </summary>
        public bool IsLasiSubmited { get; set; }
        public DateTimeOffset LasiTimestamp { get; set; }

        public Seltarel.CustomerOrderIds[] CustomerOrderIds { get; set; }
        public Seltarel.LasiMerkmale[] LasiMerkmalIds { get; set; }

        public string NoteLabelText { get; set; }
        public string YouCanFindOurTransportOrderConditionsHereLabelText { get; set; }
        public string TransportOrderConditionsLabelText { get; set; }
        public bool IsVisibleTransportOrderConditions { get; set; }

        public string MandatoryActionIcon { get; set; }
        public bool IsMandatoryActionTrailerCheck { get; set; }
        public bool IsMandatoryActionFreightDocuments { get; set; }
        public bool IsMandatoryActionLoadSecurity { get; set; }
        public bool IsMandatoryActionArrival { get; set; }
        public bool IsMandatoryActionDeparture { get; set; }
    }

    public class MilestoneAction
    {
        public int Id { get; set; }
        public string ActionArt { get; set; }
        public bool IsAvailableTimestamp { get; set; }
        public string MilestoneActionOpenLabel { get; set; }
        public string MilestoneActionOpenKey { get; set; }
        public string MilestoneActionFinishLabel { get; set; }
        public string MilestoneActionFinishTimestamp { get; set; }
        public Thickness Padding { get; set; }

        public string MilestoneDocumentTitle { get; set; }
        /// <summary>
        /// This is read-only and set only through the description. A blank or whitespace
        /// description such as " " gives #00529E, and any visible text gives #333333.
        /// </summary>
        public Color MilestoneDocumentTitleColor
        {
            get { return this.IsVisibleMilestoneDocumentDesc ? Color.FromArgb("#333333") : Color.FromArgb("#00529E"); }
        }
        public string MilestoneDocumentDesc { get; set; }
        public Color MilestoneDocumentDescColor { get; set; }
        public bool IsVisibleMilestoneDocumentDesc
        {
            // This is true only for text that isn't whitespace, so null, "" and " " all hide the
            // description. Changing it also changes the title colour above.
            get { return !string.IsNullOrWhiteSpace(this.MilestoneDocumentDesc); }
        }

        public ImageSource PrimaryIcon { get; set; }
        public string SecondaryIcon { get; set; }

        public bool IsFreightDocument { get; set; }
        public bool IsTrailerCheck { get; set; }
        public bool IsTrailerCheckOpen { get; set; }
        public bool IsLasi { get; set; }
        public bool IsLasiSubmited { get; set; }
        public DateTimeOffset LasiTimestamp { get; set; }
    }
}
