/*
 * Holds the app's shared palette as static MAUI Color values and adds AddAlpha, which makes a
 * translucent copy of any color. Most entries are built from 0–255 channel integers. The fields
 * are static but not readonly, so assigning one anywhere changes it for every later reader. They
 * are initialized in textual order on first use of the class, so a field built from another field
 * must be declared after it. Several names hold identical values: for example, Primary,
 * PrimaryDark, DashboardColor2 and DocumentMessageReview are all (0, 82, 158).
 */
using MauiColor = Microsoft.Maui.Graphics.Color;

namespace GalroVex.Mobile.App.Helpers
{
    public static class Colors
    {
        /// <summary>
        /// Returns a new color that keeps the input's red, green and blue but has a fixed alpha of
        /// 0.8; any alpha the input had is dropped. The float components are already in the 0–1
        /// range, so passing them to the double overload of FromRgba keeps them unchanged. For
        /// example, Primary (0, 82, 158) becomes about (0, 0.32, 0.62) with alpha 0.8, and
        /// DashboardHelp's alpha of about 0.59 is replaced by 0.8.
        /// </summary>
        public static MauiColor AddAlpha(MauiColor color)
        {
            return MauiColor.FromRgba((double)color.Red, (double)color.Green, (double)color.Blue, 0.8);
        }

        /// <summary>
        /// The integer FromRgb overload divides each channel by 255 and sets alpha to 1; for
        /// example, 239 becomes about 0.937.
        /// </summary>
        public static MauiColor BackgroundDark = MauiColor.FromRgb(239, 242, 243);
        public static MauiColor Primary = MauiColor.FromRgb(0, 82, 158);
        public static MauiColor TextPrimary = MauiColor.FromRgb(51, 51, 51);
        public static MauiColor TextSecondary = MauiColor.FromRgb(51, 51, 51);
        public static MauiColor PlaceholderText = MauiColor.FromRgb(175, 175, 175);
        public static MauiColor ReleaseInfoText = MauiColor.FromRgb(160, 160, 160);
        public static MauiColor LoginIconBackground = MauiColor.FromRgb(245, 245, 245);
        public static MauiColor Divider = MauiColor.FromRgb(213, 213, 213);
        public static MauiColor HamburgerDivider = MauiColor.FromRgb(154, 172, 183);
        public static MauiColor SuccessStrong = MauiColor.FromRgb(81, 163, 81);
        public static MauiColor Success = MauiColor.FromRgb(237, 246, 237);
        public static MauiColor Error = MauiColor.FromRgb(248, 235, 234);
        public static MauiColor ErrorStrong = MauiColor.FromRgb(189, 54, 47);
        public static MauiColor Warning = MauiColor.FromRgb(254, 244, 230);
        public static MauiColor WarningStrong = MauiColor.FromRgb(248, 148, 6);
        public static MauiColor Info = MauiColor.FromRgb(255, 255, 229);
        public static MauiColor InfoStrong = MauiColor.FromRgb(0, 0, 255);
        public static MauiColor Note = MauiColor.FromRgb(229, 234, 255);
        public static MauiColor NoteStrong = MauiColor.FromRgb(63, 105, 255);
        public static MauiColor PrimaryDark = MauiColor.FromRgb(0, 82, 158);
        public static MauiColor Disabled = MauiColor.FromRgb(127, 168, 206);
        public static MauiColor Accent = MauiColor.FromRgb(70, 153, 206);
        public static MauiColor TextLoadsTitle = MauiColor.FromRgb(12, 38, 101);
        public static MauiColor Background = MauiColor.FromRgb(255, 255, 255);
        public static MauiColor White = MauiColor.FromRgb(255, 255, 255);
        public static MauiColor Black = MauiColor.FromRgb(0, 0, 0);
        public static MauiColor Red = MauiColor.FromRgb(255, 0, 0);
        public static MauiColor LightGoldenrodYellow = MauiColor.FromRgb(250, 250, 210);
        public static MauiColor HamburgerBackground = MauiColor.FromRgb(129, 151, 165);
        public static MauiColor HamburgerBackgroundSelected = MauiColor.FromRgb(192, 203, 210);
        public static MauiColor HamburgerTextSelected = MauiColor.FromRgb(92, 116, 131);
        /// <summary>
        /// An alpha of 255 maps to 1.0, so this is fully opaque and equal to BackgroundDark and
        /// Animation.
        /// </summary>
        public static MauiColor PinCodePopup = MauiColor.FromRgba(239, 242, 243, 255);
        /// <summary>
        /// An alpha of 150 maps to 150 / 255, about 0.59, which gives a partly see-through black.
        /// </summary>
        public static MauiColor DashboardHelp = MauiColor.FromRgba(0, 0, 0, 150);
        public static MauiColor DashboardButton = MauiColor.FromRgb(255, 153, 51);
        public static MauiColor MenuBackground = MauiColor.FromRgb(223, 229, 232);
        public static MauiColor ProgressBarContainer = MauiColor.FromRgb(213, 213, 213);
        public static MauiColor ProgressBar = MauiColor.FromRgb(81, 163, 81);
        public static MauiColor Animation = MauiColor.FromRgb(239, 242, 243);
        public static MauiColor DocumentMessageReview = MauiColor.FromRgb(0, 82, 158);
        public static MauiColor DocumentMessageOk = MauiColor.FromRgb(0, 153, 0);
        public static MauiColor DocumentMessageOpen = MauiColor.FromRgb(255, 153, 51);
        public static MauiColor DocumentMessageDenied = MauiColor.FromRgb(204, 0, 0);
        public static MauiColor GuidedTourDescriptionText = MauiColor.FromRgb(127, 151, 165);
        public static MauiColor MerchandiseHeader = MauiColor.FromRgb(129, 151, 165);
        public static MauiColor MerchandiseBody = MauiColor.FromRgb(239, 242, 243);
        public static MauiColor GrayText = MauiColor.FromRgb(153, 153, 153);
        public static MauiColor InactiveTab = MauiColor.FromRgb(128, 169, 207);
        public static MauiColor DisabledButtonText = MauiColor.FromRgb(191, 212, 231);
        public static MauiColor DashboardColor1 = MauiColor.FromRgb(15, 39, 101);
        public static MauiColor DashboardColor2 = MauiColor.FromRgb(0, 82, 158);
        public static MauiColor DashboardColor3 = MauiColor.FromRgb(100, 145, 178);
        public static MauiColor DashboardColor4 = MauiColor.FromRgb(70, 153, 207);
        public static MauiColor DashboardColor5 = MauiColor.FromRgb(129, 151, 165);
        public static MauiColor DashboardColor6 = MauiColor.FromRgb(193, 204, 210);
        public static MauiColor DashboardColor8 = MauiColor.FromRgb(81, 163, 81);
        public static MauiColor DashboardColor9 = MauiColor.FromRgb(89, 171, 195);
        public static MauiColor PoisDetailsSwipe = MauiColor.FromRgb(204, 204, 204);
        public static MauiColor PoisPinCodeOn = MauiColor.FromRgb(70, 153, 206);
        public static MauiColor PoisPinCodeOff = MauiColor.FromRgb(153, 153, 153);
        public static MauiColor DocumentBackground = MauiColor.FromRgb(64, 64, 64);
        public static MauiColor BonusProgramNoteBackgroundColor = MauiColor.FromRgb(234, 244, 247);
        public static MauiColor BonusProgramNoteVerticalBarColor = MauiColor.FromRgb(89, 171, 195);
        public static MauiColor BonusProgramErrorBackgroundColor = MauiColor.FromRgb(248, 235, 234);
        public static MauiColor BonusProgramErrorVerticalBarColor = MauiColor.FromRgb(202, 94, 89);
        public static MauiColor BackgroundColor = MauiColor.FromRgb(229, 229, 229);
        public static MauiColor BonusProgramAlreadyRewarded = MauiColor.FromRgb(47, 150, 180);
        public static MauiColor DocumentUploadTransmissionInProgress = MauiColor.FromRgb(202, 230, 246);
        public static MauiColor BadgeBackground = MauiColor.FromRgb(223, 229, 232);
        public static MauiColor BadgeText = MauiColor.FromRgb(129, 151, 165);
        public static MauiColor ButtonBarBackgroundColor = MauiColor.FromRgb(242, 244, 246);
        /// <summary>
        /// This copies PrimaryDark's value when the class is initialized. That works only because
        /// PrimaryDark is declared earlier; declared before it, this field would get null.
        /// Reassigning PrimaryDark later does not change this field.
        /// </summary>
        public static MauiColor SplashPageBackgroundColor = PrimaryDark;
        public static MauiColor DocumentScannerHighlight = MauiColor.FromRgb(81, 163, 81);
        public static MauiColor Expander = MauiColor.FromRgb(255, 140, 4);
        public static MauiColor ExpanderDivider = MauiColor.FromRgb(255, 165, 60);
        public static MauiColor GpsTrackingOff = MauiColor.FromRgb(148, 152, 161);
        public static MauiColor GpsTrackingOn = MauiColor.FromRgb(0, 170, 0);
        public static MauiColor HeaderTextColor = MauiColor.FromRgb(171, 172, 172);
        public static MauiColor Orange = MauiColor.FromRgb(209, 134, 0);
        /// <summary>
        /// An alpha of 0 makes this fully invisible whatever its channels; the white channels only
        /// show if a translucent copy is made through AddAlpha.
        /// </summary>
        public static MauiColor Transparent = MauiColor.FromRgba(255, 255, 255, 0);
        public static MauiColor DocumentInProgress = MauiColor.FromRgb(0, 156, 255);
    }
}
