/*
 * Shows the contact persons found for one or more transport routes as a list with one header cell
 * per route, each followed by that route's contact cells, and lets the user save a route to their
 * own contact list or delete it from there. Init takes the RelationContacts array, and
 * InitializeUi rebuilds ResultsList from it. Each header carries AddContactPersonCommand and
 * DeleteContactPersonCommand. Both open a confirmation popup whose OK action calls the contacts
 * service, updates the matching entry in Relations and reruns InitializeUi. The shown list is
 * therefore always rebuilt from Relations rather than edited cell by cell.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.ViewModels.Cells;
using GalroVex.Shared.Models.Contact;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.PageModels.ContactPerson
{
    public class ContactDetailsPageModel : BasePageModel
    {
        readonly IContactsService _contactsService;
        readonly ICountryService _countryService;

        /// <summary>
        /// Translated text for a successful save, set in PostInitializeTranslations.
        /// </summary>
        string addingSuccessMsg;
        /// <summary>
        /// Routes with their contacts, as passed to Init. InitializeUi reads this array, and the
        /// add and delete actions change its entries in place.
        /// </summary>
        RelationContacts[] relations;
        /// <summary>
        /// When true, deleting a route removes it from Relations instead of only marking it as not
        /// saved.
        /// </summary>
        bool showsMyContacts;
        RelationHeaderCellViewModel header;
        ObservableCollection<ICellViewModel> resultsList;

        public string AddingSuccessMsg
        {
            get => addingSuccessMsg;
            set
            {
                if (string.Equals(addingSuccessMsg, value, StringComparison.Ordinal))
                {
                    return;
                }

                addingSuccessMsg = value;
                RaisePropertyChanged();
            }
        }

        public RelationContacts[] Relations
        {
            get => relations;
            set
            {
                if (object.Equals(relations, value))
                {
                    return;
                }

                relations = value;
                RaisePropertyChanged();
            }
        }

        public bool ShowsMyContacts
        {
            get => showsMyContacts;
            set
            {
                if (showsMyContacts == value)
                {
                    return;
                }

                showsMyContacts = value;
                RaisePropertyChanged();
            }
        }

        public RelationHeaderCellViewModel Header
        {
            get => header;
            set
            {
                if (object.Equals(header, value))
                {
                    return;
                }

                header = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<ICellViewModel> ResultsList
        {
            get => resultsList;
            set
            {
                if (object.Equals(resultsList, value))
                {
                    return;
                }

                resultsList = value;
                RaisePropertyChanged();
            }
        }

        public ContactDetailsPageModel(
            IContactsService contactsService,
            ICountryService countryService)
        {
            _countryService = countryService;
            _contactsService = contactsService;
            TopHorizontalLineVisible = true;
            // Starts with an empty list so bindings have a collection before InitializeUi replaces
            // it.
            ResultsList = new ObservableCollection<ICellViewModel>();
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            // Any initData that is not a RelationContacts array leaves Relations null.
            Relations = initData as RelationContacts[];
        }

        protected override Task OnViewAppeared()
        {
            return base.OnViewAppeared();
        }

        protected override async Task InitializeUi()
        {
            // A new collection is built on each run, so rebuilding after an add or delete never
            // stacks cells onto the old list.
            ObservableCollection<ICellViewModel> contactList = new();

            foreach (var relation in Relations)
            {
                var relationInfo = new RelationInfo
                {
                    CountryFrom = relation.CountryFrom,
                    CountryTo = relation.CountryTo,
                    ZipCodeFrom = relation.ZipCodeFrom,
                    ZipCodeTo = relation.ZipCodeTo,
                    RelationId = relation.RelationId
                };

                // Header keeps only the last route's header; AddContactPerson rebuilds the list to
                // show the tapped route as saved.
                Header = new RelationHeaderCellViewModel
                {
                    IsAlreadySaved = relation.IsSaved,
                    SourceFlag = await _countryService.GetFlagIcon(relation.CountryFrom),
                    DestinationFlag = await _countryService.GetFlagIcon(relation.CountryTo),
                    DestinationCountryCode = relation.CountryTo,
                    SourceCountryCode = relation.CountryFrom,
                    SourceZipCode = string.IsNullOrEmpty(relation.ZipCodeFrom) ?
                        string.Empty :
                        " (" + relation.ZipCodeFrom + ")",
                    DestinationZipCode = string.IsNullOrEmpty(relation.ZipCodeTo) ?
                        string.Empty :
                        " (" + relation.ZipCodeTo + ")",
                    AddContactPersonCommand = AddContactPersonCommand,
                    DeleteContactPersonCommand = DeleteContactPersonCommand,
                    RelationInfo = relationInfo
                };

                // Looks up native country names for the header's codes; a null country leaves the
                // name null.
                Header.SourceCountryName = (await _countryService?.GetCountry(Header.SourceCountryCode))?.NativeName;
                Header.DestinationCountryName = (await _countryService?.GetCountry(Header.DestinationCountryCode))?.NativeName;

                contactList.Add(Header);
                // ResultsList must point at contactList before AddContacts runs, because
                // AddContacts appends to ResultsList. After the first route the setter sees the
                // same reference and raises no change.
                ResultsList = contactList;

                AddContacts(relation.Contacts);
            }

            // Matters when Relations is empty: the loop never runs and the old list is replaced by
            // an empty one.
            ResultsList = contactList;
        }

        protected override void PostInitializeTranslations()
        {
            base.PostInitializeTranslations();

            // Both texts come from translation keys and are set after the base class has loaded
            // its translations.
            AddingSuccessMsg = TranslationsService.Translate("kontakt_gespeichert");
            Title = TranslationsService.Translate("suchergebnis");
        }

        /// <summary>
        /// Appends one ContactPersonCellViewModel per contact to the current ResultsList, directly
        /// after that route's header.
        /// </summary>
        void AddContacts(Shared.Models.Contact.Contact[] contacts)
        {
            foreach (Shared.Models.Contact.Contact contact in contacts)
            {
                var contactPersonVM = new ContactPersonCellViewModel();
                contactPersonVM.SetData(contact);
                ResultsList.Add(contactPersonVM);
            }
        }

        /// <summary>
        /// This is async void, so callers cannot await it; every failure is caught here and passed
        /// to HandleException.
        /// </summary>
        async void AddContactPerson(RelationInfo relationInfo)
        {
            try
            {
                PrepareServiceCallUi();

                // Saves the route for the user. The returned Value becomes the route's new
                // RelationId.
                var relationContactsResult = await _contactsService.SetUserRelationContacts(
                    relationInfo.CountryFrom,
                    relationInfo.CountryTo,
                    relationInfo.ZipCodeFrom,
                    relationInfo.ZipCodeTo);

                // Finds the shown route by its old id and stores the new one, so a later delete
                // sends the saved id. For example, a route shown with RelationId 7 and saved as 42
                // is later deleted with 42.
                var shownCell = Relations.FirstOrDefault(x => x.RelationId == relationInfo.RelationId);
                shownCell.RelationId = relationContactsResult.Value;
                shownCell.IsSaved = true;

                // Busy UI ends before the rebuild; the finally block ends it again when an
                // exception skipped this line.
                FinishServiceCallUi();
                await InitializeUi();
            }
            catch (Exception e)
            {
                await HandleException(e);
            }
            finally
            {
                FinishServiceCallUi();
            }
        }

        /// <summary>
        /// This property is expression-bodied, so each read creates a new Command, and InitializeUi
        /// reads it once per header. The parameter is the route's RelationInfo, which is only cast
        /// when the user taps OK.
        /// </summary>
        public ICommand AddContactPersonCommand => new Command(async (relationInfo) =>
        {
            await CoreMethods.PushPageModel<PopupBasePageModel>(new ConfigurePopup
            {
                Title = TranslationsService.Translate("ansprechpartner"),
                Content = TranslationsService.Translate(
                    "moechten_diesen_ansprechpartner_kontaktliste_hinzufuegen"),
                OkText = TranslationsService.Translate("ok"),
                CancelText = TranslationsService.Translate("abbrechen"),
                CancelVisible = true,
                OkCommand = new Command(
                    (c) =>
                    {
                        // A parameter of another type throws InvalidCastException here. Because
                        // AddContactPerson is async void, the events below are logged as soon as
                        // the save starts, not after it finishes.
                        var relationInfoGa = (RelationInfo)relationInfo;
                        AddContactPerson(relationInfoGa);
                        App.Firebase.LogEvent(
                            "MELVINEX_click_infomessage",
                            new Parameter("MELVINEX_add_contact", "ok"));
                        Analytics.LogFirebaseEventWGSAddContact(
                            relationInfoGa.CountryFrom, relationInfoGa.ZipCodeFrom,
                            relationInfoGa.CountryTo, relationInfoGa.ZipCodeTo);
                    }),
                CancelCommand = new Command(
                    (c) => { App.Firebase.LogEvent("MELVINEX_click_infomessage", new Parameter("MELVINEX_add_contact", "cancel")); })
            }, true, true);
        });

        /// <summary>
        /// Uses the same popup flow as AddContactPersonCommand but ends in DeleteContactPerson with
        /// the route's RelationId.
        /// </summary>
        public ICommand DeleteContactPersonCommand => new Command(async (relationInfo) =>
        {
            await CoreMethods.PushPageModel<PopupBasePageModel>(new ConfigurePopup
            {
                Title = TranslationsService.Translate("wirklich_loeschen"),
                Content = TranslationsService.Translate(
                    "moechten_diesen_ansprechpartner_wirklich_loeschen"),
                OkText = TranslationsService.Translate("ok"),
                CancelText = TranslationsService.Translate("abbrechen"),
                CancelVisible = true,
                OkCommand = new Command(
                    (c) =>
                    {
                        var relationInfoGa = (RelationInfo)relationInfo;
                        DeleteContactPerson(relationInfoGa.RelationId);
                        App.Firebase.LogEvent(
                            "MELVINEX_click_infomessage",
                            new Parameter("MELVINEX_delete_contact", "ok"));
                        Analytics.LogFirebaseEventWGSDeleteContact(
                            relationInfoGa.CountryFrom, relationInfoGa.ZipCodeFrom,
                            relationInfoGa.CountryTo, relationInfoGa.ZipCodeTo);
                    }),
                CancelCommand = new Command((c) =>
                {
                    App.Firebase.LogEvent("MELVINEX_click_infomessage", new Parameter("MELVINEX_delete_contact", "cancel"));
                })
            }, true, true);
        });

        async void DeleteContactPerson(long relationContactsId)
        {
            try
            {
                PrepareServiceCallUi();
                // The service delete comes first, so Relations changes only if it succeeds; an
                // exception jumps to the catch.
                await _contactsService.DeleteUserRelationContacts(relationContactsId);
                var deletedRelation = Relations.FirstOrDefault(x => x.RelationId == relationContactsId);
                deletedRelation.IsSaved = false;

                var newRelations = Relations.ToList();
                // In the own-contacts view, the route is removed from a copy that then replaces
                // Relations. Otherwise it stays in the list with IsSaved false, so its header
                // shows it as not saved.
                if (ShowsMyContacts)
                {
                    newRelations.Remove(deletedRelation);
                    Relations = newRelations.ToArray();
                }

                // Rebuilds the whole list from the updated Relations.
                await InitializeUi();
            }
            catch (Exception ev)
            {
                await HandleException(ev);
            }
            finally
            {
                FinishServiceCallUi();
            }
        }
    }
}
