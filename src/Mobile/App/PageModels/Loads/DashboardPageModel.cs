using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.ContactPerson;
using GalroVex.Mobile.App.PageModels.HelpSupport;
using GalroVex.Mobile.App.PageModels.Pois;
using GalroVex.Mobile.App.PageModels.Settings;
using GalroVex.Mobile.App.PageModels.Transports;
using GalroVex.Mobile.App.PageModels.Transports.Trailercheck;
using GalroVex.Mobile.App.PageModels.Videos;
using GalroVex.Mobile.App.ViewModels.Cells;
using GalroVex.Shared.Models.Authentication;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.PageModels.Loads
{
    /// <summary>
    /// Home screen: one tile per menu area the user may open (the same rights as the side menu),
    /// the settings icon, the help link and the GalroVex Now banner.
    /// </summary>
    public class DashboardPageModel : BasePageModel
    {
        #region Properties

        private List<DashboardCellViewModel> _items = new List<DashboardCellViewModel>();
        public List<DashboardCellViewModel> Items
        {
            get => _items;
            set
            {
                if (Equals(_items, value))
                    return;

                _items = value;
                RaisePropertyChanged(nameof(Items));
            }
        }

        private object _lastTappedItem;
        /// <summary>
        /// Set by the list on a tile tap; the tile's command opens its area. It is cleared again so
        /// that tapping the same tile once more is seen as a change.
        /// </summary>
        public object LastTappedItem
        {
            get => _lastTappedItem;
            set
            {
                if (Equals(_lastTappedItem, value))
                    return;

                _lastTappedItem = value;
                RaisePropertyChanged(nameof(LastTappedItem));

                if (value is DashboardCellViewModel item)
                {
                    item.AddCommand?.Execute(null);
                    LastTappedItem = null;
                }
            }
        }

        private bool _isVisibleLtNowBanner;
        public bool IsVisibleLtNowBanner
        {
            get => _isVisibleLtNowBanner;
            set
            {
                if (_isVisibleLtNowBanner == value)
                    return;

                _isVisibleLtNowBanner = value;
                RaisePropertyChanged(nameof(IsVisibleLtNowBanner));
            }
        }

        private string _lablelHelpSupportText;
        public string LablelHelpSupportText
        {
            get => _lablelHelpSupportText;
            set
            {
                if (string.Equals(_lablelHelpSupportText, value, StringComparison.Ordinal))
                    return;

                _lablelHelpSupportText = value;
                RaisePropertyChanged(nameof(LablelHelpSupportText));
            }
        }

        private Command _settingsCommand;
        public Command SettingsCommand => _settingsCommand ??= new Command(async () => await CoreMethods.SwitchSelectedRootPageModel<SettingsPageModel>());

        private Command _helpSupportCommand;
        public Command HelpSupportCommand => _helpSupportCommand ??= new Command(async () => await CoreMethods.PushPageModel<HelpSupportPageModel>(animate: true));

        #endregion

        protected override async Task InitializeUi()
        {
            try
            {
                var user = await SettingsRepository.GetUser();

                // GalroVex Now offers fixed-price loads, so the banner is for users with that right.
                IsVisibleLtNowBanner = user.Rights.HasPermissions(UserRights.LT_APP_FIXPREIS_EXT);

                var items = new List<DashboardCellViewModel>();

                if (user.Rights.HasPermissions(UserRights.LT_APP_TRANSPORTS_OVERVIEW))
                    items.Add(Tile<TransportsOverviewPageModel>("transporte", "transports_off", Colors.DashboardColor1));

                items.Add(Tile<SearchContactsPageModel>("ansprechpartner", "contact_off", Colors.DashboardColor2));

                if (user.Rights.HasPermissions(UserRights.LT_APP_MEINE_TRUCKINGAUFTRAEGE) && user.Rights.HasPermissions(UserRights.LT_APP_TRAILERCHECK))
                    items.Add(Tile<TrailercheckInfoPageModel>("trailercheck", "damage_off", Colors.DashboardColor3));

                items.Add(Tile<PoisContainerPageModel>("nuetzliche_pois", "poi_off", Colors.DashboardColor4));

                if (App.IsVideoTutorials)
                    items.Add(Tile<VideoTutorialsContainerPageModel>("videotutorials", "video_tutorials_off", Colors.DashboardColor5));

                items.Add(Tile<TrainingDocumentsContainerPageModel>("schulungsunterlagen", "training_documents_off", Colors.DashboardColor6));

                // Even tiles sit in the first column, odd ones in the second.
                for (var i = 0; i < items.Count; i++)
                    items[i].DashboardCellPosition = (DashboardCellPosition)(i % 2);

                Items = items;
            }
            catch (Exception e)
            {
                await HandleException(e);
            }
        }

        protected override void PostInitializeTranslations()
        {
            Title = TranslationsService.Translate("dashboard");
            LablelHelpSupportText = TranslationsService.Translate("hilfe_und_support");
        }

        /// <summary>
        /// A tile opens the same root page as its side-menu entry and shows that entry's title and
        /// icon.
        /// </summary>
        private DashboardCellViewModel Tile<T>(string titleKey, string icon, Color color) where T : BasePageModel
        {
            return new DashboardCellViewModel
            {
                Title = TranslationsService.Translate(titleKey),
                Icon = icon,
                DashboardCellColor = color,
                UiTestAutomationId = titleKey,
                AddCommand = new Command(async () =>
                {
                    // As from the side menu, the POI page loads its map when it appears.
                    App.IsPoisMapFirstLoad |= titleKey == "nuetzliche_pois";
                    await CoreMethods.SwitchSelectedRootPageModel<T>();
                })
            };
        }
    }
}
