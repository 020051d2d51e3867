/*
 * Lets the user choose which partner company the app works under and stores that choice. When the
 * view appears, it reads the stored partner number and fetches the partner list. It then either
 * builds a selectable list with the stored partner marked, or saves the only partner at once when
 * exactly one exists and the page was not opened with the pop flag. Saving goes through
 * SetPartnerNumber, which then either pops back or sends the app to its root through the user's
 * master-detail setup.
 */
namespace GalroVex.Mobile.App.PageModels.Settings
{
    using GalroVex.Mobile.App.Helpers;
    using GalroVex.Mobile.App.Interfaces;
    using GalroVex.Mobile.App.Interfaces.DataAccess;
    using GalroVex.Mobile.App.Interfaces.Services;
    using GalroVex.Mobile.App.ViewModels.Cells;
    using GalroVex.Shared.Models.Loads.Details;
    using Microsoft.Maui.Controls;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Net;
    using System.Threading.Tasks;

    public class SetPartnerNumberPageModel : BasePageModel
    {
        private readonly ISettingsRepository _settingsRepository;
        private readonly ILoadsOverviewService _loadsOverviewService;
        private readonly LanguageHeaderCellViewModel _headerCellViewModel;

        /// <summary>
        /// Set from a bool passed to Init. True makes SetPartnerNumber pop this page after saving;
        /// false, the default, sends the app back to its root instead and also enables the
        /// single-partner shortcut.
        /// </summary>
        private bool _shouldPopOnFinish;
        private Partner[] _partners;

        public SetPartnerNumberPageModel(
            ISettingsRepository settingsRepository, ILoadsOverviewService loadsOverviewService)
        {
            this._settingsRepository = settingsRepository;
            this._loadsOverviewService = loadsOverviewService;
            this.TopHorizontalLineVisible = true;

            this._headerCellViewModel = new LanguageHeaderCellViewModel();
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            // Init data that is not a bool leaves the flag false.
            if (initData is bool shouldPopOnFinish)
            {
                this._shouldPopOnFinish = shouldPopOnFinish;
            }
        }

        protected override void PostInitializeTranslations()
        {
            this.Title = this.TranslationsService.Translate("firma_waehlen", false);
            this._headerCellViewModel.Title = this.TranslationsService.Translate("firma_waehlen", false);
        }

        protected override async Task OnViewAppeared()
        {
            try
            {
                this.PrepareServiceCallUi();
                // The stored number is read before the fetch so the matching row can be marked
                // Selected when the list is built.
                long? partnerNumber = await this._settingsRepository.GetPartnerNumber();

                this._partners = await this._loadsOverviewService.GetPartners();

                List<Partner> partners = this._partners?
                    .ToList();

                if (this._partners != null)
                {
                    this.InitializeList(partners, partnerNumber);
                }
            }
            catch (Exception ex)
            {
                // A 404 from the Refit API runs LogoutAll first; the exception is still passed to
                // HandleException afterwards.
                if (ex is Refit.ApiException apiException && apiException.StatusCode == HttpStatusCode.NotFound)
                {
                    await this.LogoutAll();
                }

                await this.HandleException(ex);
            }
            finally
            {
                // Runs on success and on failure, so the service-call UI prepared above is
                // finished either way.
                this.FinishServiceCallUi();
            }
        }

        private void InitializeList(List<Partner> partners, long? selectedNumber)
        {
            // Single-partner shortcut: with no choice to make, that partner is saved without a
            // list being shown. If its number is missing, SelectedItem keeps its previous value
            // before SetPartnerNumber runs.
            if (!this._shouldPopOnFinish && partners.Count == 1)
            {
                Partner firstPartner = partners.First();

                if (firstPartner != null && firstPartner.PartnerNumber.HasValue)
                {
                    this.SelectedItem = new PartnerNumberCellViewModel
                    {
                        PartnerNumber = firstPartner.PartnerNumber.Value,
                        CountryCode = firstPartner.Address?.CountryCode
                    };
                }

                this.SetPartnerNumber();
                return;
            }

            // A new collection is assigned rather than cleared so the setter raises a change
            // notification for the bound list.
            this.ListItems = new ObservableCollection<ICellViewModel>();

            foreach (Partner partner in partners)
            {
                // A partner without a number cannot be stored, so it gets no row.
                if (!partner.PartnerNumber.HasValue)
                {
                    continue;
                }

                // Address2 joins zip code and city with a space, e.g. "80331" and "Munich" give
                // "80331 Munich"; with no address it is a single space.
                this.ListItems.Add(new PartnerNumberCellViewModel
                {
                    Selected = partner.PartnerNumber == selectedNumber, PartnerNumber = partner.PartnerNumber.Value,
                    Title = partner.Name,
                    Address1 = partner.Address?.Street ?? "",
                    Address2 = partner.Address?.ZipCode + " " + partner.Address?.City,
                    CountryCode = partner.Address?.CountryCode ?? "", ItemCommand = this.SetPartnerNumberCommand,
                    IsLastInSequence = partners.IndexOf(partner) == partners.Count - 1
                });
            }
        }

        private Command _setPartnerNumberCommand;
        public Command SetPartnerNumberCommand => this._setPartnerNumberCommand ?? (this._setPartnerNumberCommand = new Command (this.SetPartnerNumber));

        /// <summary>
        /// Shared by the row command and the single-partner shortcut. Saving happens only when
        /// SelectedItem is a partner cell, but the navigation below runs either way.
        /// </summary>
        private async void SetPartnerNumber()
        {
            if (this.SelectedItem is PartnerNumberCellViewModel cell)
            {
                await this._settingsRepository.SetPartner(cell.PartnerNumber, cell.CountryCode);
            }

            if (this._shouldPopOnFinish)
            {
                await this.CoreMethods.PopPageModel();
            }
            else
            {
                // Must be set otherwise the root page will not be loaded
                App.BackToRoot = true;

                // Re-running the master-detail setup from the stored user is what brings the app
                // back to its root after the partner is saved.
                var user = await this._settingsRepository.GetUser();
                user.MasterDetailInit();
            }
        }

        private ObservableCollection<ICellViewModel> listItems;
        public ObservableCollection<ICellViewModel> ListItems
        {
            get => this.listItems;
            set
            {
                // Skips the notification when the same collection is assigned again.
                if (Equals(this.listItems, value))
                {
                    return;
                }

                this.listItems = value;
                this.RaisePropertyChanged("ListItems");
            }
        }
    }
}
