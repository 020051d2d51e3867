/*
 * Backs one contact-person row in a cell list. SetData copies a contact's name, phone, fax and
 * email into change-notifying properties, then builds the translated display strings. Three
 * commands created in the constructor let the user call, email or store the contact on the device.
 * FullName and the Has* flags are computed from the stored strings, so the setters of those
 * strings also raise change notifications for them. Services come from App.ServiceProvider at
 * construction, so the provider must be ready before an instance is created. Each action catches
 * its own errors and logs to App.Firebase only after the platform call returns without throwing.
 */
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.PlatformsServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.Services;
using GalroVex.Shared.Models.Contact;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.ViewModels.Cells
{
    public class ContactPersonCellViewModel : BaseViewModel, ICellViewModel
    {
        #region Private Fields
        readonly ITranslationService _translationService;
        /// <summary>
        /// Resolved in the field initializer, which runs before the constructor body, so the save
        /// service is looked up once per cell when the cell is created.
        /// </summary>
        readonly ISaveContactService _saveContactService = App.ServiceProvider.GetService<ISaveContactService>();

        ICommand _itemCommand;
        string _data;
        bool _selected;
        bool _isLastInSequence;
        string _primaryIcon;
        string _title;
        /// <summary>
        /// Starting image name for the add button. The setter is private and nothing in this class
        /// assigns it, so the property keeps this value.
        /// </summary>
        string _addButtonImage = "btn_user_add";
        string _firstName;
        string _lastName;
        string _phoneNumber;
        string _faxNumber;
        string _emailAddress;
        RelationInfo _relationInfo;
        string _phoneNumberInfo;
        string _faxNumberInfo;
        string _emailAddressInfo;
        ICommand _callContactPersonCommand;
        ICommand _mailContactPersonCommand;
        ICommand _saveContactPersonCommand;
        #endregion

        #region Properties
        public CellType CellType => CellType.ContactPerson;

        public ICommand ItemCommand
        {
            get
            {
                return _itemCommand;
            }
            set
            {
                // Reference comparison, so only a different command object raises ItemCommand
                // changed; assigning the same instance again is ignored.
                if (Equals(_itemCommand, value))
                {
                    return;
                }
                _itemCommand = value;
                OnPropertyChanged(nameof(ItemCommand));
            }
        }

        public string Data
        {
            get
            {
                return _data;
            }
            set
            {
                // The comparison is ordinal, so a change in case alone, such as "a" to "A", still
                // counts as a change and notifies.
                if (string.Equals(_data, value, StringComparison.Ordinal))
                {
                    return;
                }
                _data = value;
                OnPropertyChanged(nameof(Data));
            }
        }

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                if (_selected == value)
                {
                    return;
                }
                _selected = value;
                OnPropertyChanged(nameof(Selected));
            }
        }

        public bool IsLastInSequence
        {
            get
            {
                return _isLastInSequence;
            }
            set
            {
                if (_isLastInSequence == value)
                {
                    return;
                }
                _isLastInSequence = value;
                OnPropertyChanged(nameof(IsLastInSequence));
            }
        }

        public Thickness Margin { get; }

        public string PrimaryIcon
        {
            get
            {
                return _primaryIcon;
            }
            set
            {
                if (string.Equals(_primaryIcon, value, StringComparison.Ordinal))
                {
                    return;
                }
                _primaryIcon = value;
                OnPropertyChanged(nameof(PrimaryIcon));
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        public string AddButtonImage
        {
            get
            {
                return _addButtonImage;
            }

            private set
            {
                if (string.Equals(_addButtonImage, value, StringComparison.Ordinal))
                {
                    return;
                }
                _addButtonImage = value;
                OnPropertyChanged(nameof(AddButtonImage));
            }
        }

        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                if (string.Equals(_firstName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _firstName = value;
                // FullName is derived from FirstName, so its notification is raised here too;
                // without it a bound full-name label would keep showing the old text.
                OnPropertyChanged(nameof(FullName));
                OnPropertyChanged(nameof(FirstName));
            }
        }

        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                if (string.Equals(_lastName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _lastName = value;
                OnPropertyChanged(nameof(FullName));
                OnPropertyChanged(nameof(LastName));
            }
        }

        public string PhoneNumber
        {
            get
            {
                return _phoneNumber;
            }
            set
            {
                if (string.Equals(_phoneNumber, value, StringComparison.Ordinal))
                {
                    return;
                }
                _phoneNumber = value;
                // HasPhoneNumber depends on this value, so bindings that show or hide
                // phone-related elements are told to re-read it.
                OnPropertyChanged(nameof(HasPhoneNumber));
                OnPropertyChanged(nameof(PhoneNumber));
            }
        }

        public string FaxNumber
        {
            get
            {
                return _faxNumber;
            }
            set
            {
                if (string.Equals(_faxNumber, value, StringComparison.Ordinal))
                {
                    return;
                }
                _faxNumber = value;
                OnPropertyChanged(nameof(HasFaxNumber));
                OnPropertyChanged(nameof(FaxNumber));
            }
        }

        public string EmailAddress
        {
            get
            {
                return _emailAddress;
            }
            set
            {
                if (string.Equals(_emailAddress, value, StringComparison.Ordinal))
                {
                    return;
                }
                _emailAddress = value;
                OnPropertyChanged(nameof(HasEmailAddress));
                OnPropertyChanged(nameof(EmailAddress));
            }
        }

        /// <summary>
        /// Puts the two names on separate lines: "Anna" and "Berg" give "Anna", a newline, then
        /// "Berg". A null part concatenates as empty, so if both are null only the newline remains.
        /// </summary>
        public string FullName => FirstName + Environment.NewLine + LastName;

        /// <summary>
        /// Whitespace-only counts as missing: " " gives false, so GetContactInfo skips it. The same
        /// rule applies to the fax and email flags below.
        /// </summary>
        public bool HasPhoneNumber => !string.IsNullOrWhiteSpace(PhoneNumber);

        public bool HasFaxNumber => !string.IsNullOrWhiteSpace(FaxNumber);

        public bool HasEmailAddress => !string.IsNullOrWhiteSpace(EmailAddress);

        public RelationInfo RelationInfo
        {
            get
            {
                return _relationInfo;
            }
            set
            {
                // RelationInfo does not override Equals, so this is a reference check. A new
                // instance with identical values still replaces the old one and notifies.
                if (Equals(_relationInfo, value))
                {
                    return;
                }
                _relationInfo = value;
                OnPropertyChanged(nameof(RelationInfo));
            }
        }

        public string PhoneNumberInfo
        {
            get
            {
                return _phoneNumberInfo;
            }
            set
            {
                if (string.Equals(_phoneNumberInfo, value, StringComparison.Ordinal))
                {
                    return;
                }
                _phoneNumberInfo = value;
                OnPropertyChanged(nameof(PhoneNumberInfo));
            }
        }

        public string FaxNumberInfo
        {
            get
            {
                return _faxNumberInfo;
            }
            set
            {
                if (string.Equals(_faxNumberInfo, value, StringComparison.Ordinal))
                {
                    return;
                }
                _faxNumberInfo = value;
                OnPropertyChanged(nameof(FaxNumberInfo));
            }
        }

        public string EmailAddressInfo
        {
            get
            {
                return _emailAddressInfo;
            }
            set
            {
                if (string.Equals(_emailAddressInfo, value, StringComparison.Ordinal))
                {
                    return;
                }
                _emailAddressInfo = value;
                OnPropertyChanged(nameof(EmailAddressInfo));
            }
        }

        public ICommand CallContactPersonCommand
        {
            get
            {
                return _callContactPersonCommand;
            }
            set
            {
                if (Equals(_callContactPersonCommand, value))
                {
                    return;
                }
                _callContactPersonCommand = value;
                OnPropertyChanged(nameof(CallContactPersonCommand));
            }
        }

        public ICommand MailContactPersonCommand
        {
            get
            {
                return _mailContactPersonCommand;
            }
            set
            {
                if (Equals(_mailContactPersonCommand, value))
                {
                    return;
                }
                _mailContactPersonCommand = value;
                OnPropertyChanged(nameof(MailContactPersonCommand));
            }
        }

        public ICommand SaveContactPersonCommand
        {
            get
            {
                return _saveContactPersonCommand;
            }
            set
            {
                if (Equals(_saveContactPersonCommand, value))
                {
                    return;
                }
                _saveContactPersonCommand = value;
                OnPropertyChanged(nameof(SaveContactPersonCommand));
            }
        }
        #endregion

        #region Constructor
        public ContactPersonCellViewModel()
        {
            // Resolved at construction. GetContactInfo, the call confirmation and both save
            // messages call Translate on it, so it must be available before SetData runs or any
            // command is executed.
            _translationService = App.ServiceProvider.GetService(typeof(ITranslationService)) as TranslationService; ;

            // Command invokes these lambdas without awaiting them, so an exception escaping the
            // async methods would not reach the caller; each method below catches its own errors.
            CallContactPersonCommand = new Command(async () => await CallContactPerson());
            MailContactPersonCommand = new Command(async () => await MailContactPerson());
            SaveContactPersonCommand = new Command(async () => await SaveContactPerson());
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Expects a non-null contact. The five properties must be assigned before GetContactInfo
        /// runs, because that method reads the Has* flags computed from them.
        /// </summary>
        public void SetData(Shared.Models.Contact.Contact contact)
        {
            FirstName = contact.FirstName;
            LastName = contact.LastName;
            PhoneNumber = contact.Phone;
            FaxNumber = contact.Fax;
            EmailAddress = contact.Email;

            GetContactInfo();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Builds label text only for values that are present; when a value is absent, the matching
        /// *Info property is left unchanged. For example, with fax "0123" and "fax" translated as
        /// "Fax", FaxNumberInfo becomes "Fax : 0123".
        /// </summary>
        void GetContactInfo()
        {
            if (HasPhoneNumber)
            {
                PhoneNumberInfo = PhoneNumberInfo + _translationService.Translate("tel") + " : " + PhoneNumber;
            }

            if (HasFaxNumber)
            {
                FaxNumberInfo = _translationService.Translate("fax") + " : " + FaxNumber;
            }

            if (HasEmailAddress)
            {
                // The email label is the raw address, with no translated prefix.
                EmailAddressInfo = EmailAddress;
            }
        }

        async Task CallContactPerson()
        {
            // The confirmation dialog is awaited first and shows the number as its message. The
            // dialer opens only when the user confirms and the number is not blank.
            if (await UserDialogs.Instance.ConfirmAsync(new ConfirmConfig()
            { 
                Title = _translationService.Translate("soll_die_ansprechperson_angerufen_werden"), 
                Message = PhoneNumber, 
                CancelText = _translationService.Translate("abbrechen"), 
                OkText = _translationService.Translate("ok")
            }) && !string.IsNullOrWhiteSpace(PhoneNumber))
            {
                try
                {
                    // If Open throws, the analytics event on the next line is skipped and the
                    // error is only written to the console.
                    PhoneDialer.Open(PhoneNumber);
                    App.Firebase.LogEvent("WGS_action_contact", new Parameter("WGS_type", "phone"));
                }
                catch (ArgumentNullException ex)
                {
                    Console.WriteLine("Error: " + ex.Message);
                }
                catch (FeatureNotSupportedException fnsEx)
                {
                    // Feature not supported on device
                    Console.WriteLine("Error: " + fnsEx.Message);
                }
                catch (Exception ex)
                {
                    // Other error has occurred.
                    Console.WriteLine("Error: " + ex.Message);
                }
            }
        }

        async Task MailContactPerson()
        {
            // With no non-blank address nothing happens: no composer, no log entry.
            if (!string.IsNullOrWhiteSpace(EmailAddress))
            {
                try
                {
                    // Opens the platform mail composer with the address as the only recipient. The
                    // event is logged once this call completes without an exception.
                    await Email.ComposeAsync(new EmailMessage
                    {
                        To = new List<string> { EmailAddress }
                    });
                    App.Firebase.LogEvent("WGS_action_contact", new Parameter("WGS_type", "email"));
                }
                catch (FeatureNotSupportedException fnsEx)
                {
                    // Feature not supported on device
                    Console.WriteLine("Error: " + fnsEx.Message);
                }
                catch (Exception ex)
                {
                    // Other error has occurred.
                    Console.WriteLine("Error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Hands all five fields to the save service. A true result shows a translated toast and
        /// logs the event; a false result shows nothing. Any exception shows an alert built from
        /// two translation keys and a space separator.
        /// </summary>
        async Task SaveContactPerson()
        {
            try
            {
                var result = await _saveContactService.SaveContact(FirstName, LastName, PhoneNumber, FaxNumber, EmailAddress);
                if (result)
                {
                    UserDialogs.Instance.Toast(_translationService.Translate("kontakt_gespeichert"));
                    App.Firebase.LogEvent("WGS_action_contact", new Parameter("WGS_type", "download"));
                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.Alert(_translationService.Translate(new[] { "kontakt_nicht_gespeichert", "aendern_ihre_einstellungen" }, " "));
                return;
            }
        }
        #endregion
    }

    /// <summary>
    /// Plain data holder for a from/to pair of country and zip code plus a numeric relation id. It
    /// has no equality override, so instances compare by reference.
    /// </summary>
    public class RelationInfo
    {
        public string CountryFrom { get; set; }
        public string ZipCodeFrom { get; set; }
        public string CountryTo { get; set; }
        public string ZipCodeTo { get; set; }
        public long RelationId { get; set; }
    }
}
