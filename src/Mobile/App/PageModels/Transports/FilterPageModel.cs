/*
 * Backs a filter page for a transports list. It loads a stored LeistungenFilter from
 * ISettingsRepository and copies each flag and the search text into bindable properties. Each flag
 * can then be flipped through a command, and on request a fresh filter is written back and the
 * page is popped with that filter as its result. Every setter skips unchanged values and raises
 * notifications through BasePageModel, and each boolean switch also re-notifies a derived icon
 * string. Labels come from TranslationsService, not from the stored filter. Until the awaited load
 * in Init finishes, every switch reads false and TextSearch is null.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Reactive.Linq;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Models;
using GalroVex.Mobile.App.Services;
using GalroVex.Shared.Models.Transports;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.PageModels.Transports
{
	public class FilterPageModel : BasePageModel
	{
		/// <summary>
		/// The persisted filter is read from here once in Init and written back here in
		/// ShowResults.
		/// </summary>
		readonly ISettingsRepository _settingsRepository;

		/// <summary>
		/// Holds the filter loaded in Init, or a new default instance when the repository returns
		/// null. It is read only there, because ShowResults builds a new LeistungenFilter instead
		/// of changing this one.
		/// </summary>
		LeistungenFilter _transportsFilter;

		string labelFilterText;

		/// <summary>
		/// Page heading text, filled by PreinitializeTranslations. As in every string setter here,
		/// the ordinal compare makes assigning an identical string a no-op, so bindings get no
		/// redundant PropertyChanged.
		/// </summary>
		public string LabelFilterText
		{
			get { return labelFilterText; }
			set
			{
				if (string.Equals(labelFilterText, value, StringComparison.Ordinal))
					return;

				labelFilterText = value;
				RaisePropertyChanged(nameof(LabelFilterText));
			}
		}

		string searchByKeywordsText;

		public string SearchByKeywordsText
		{
			get { return searchByKeywordsText; }
			set
			{
				if (string.Equals(searchByKeywordsText, value, StringComparison.Ordinal))
					return;

				searchByKeywordsText = value;
				RaisePropertyChanged(nameof(SearchByKeywordsText));
			}
		}

		string enterSearchTermText;

		public string EnterSearchTermText
		{
			get { return enterSearchTermText; }
			set
			{
				if (string.Equals(enterSearchTermText, value, StringComparison.Ordinal))
					return;

				enterSearchTermText = value;
				RaisePropertyChanged(nameof(EnterSearchTermText));
			}
		}

		string textSearch;

		/// <summary>
		/// Search term, seeded from the stored filter in Init and copied unchanged into the new
		/// filter by ShowResults, so null or empty text is stored as it is.
		/// </summary>
		public string TextSearch
		{
			get { return textSearch; }
			set
			{
				if (string.Equals(textSearch, value, StringComparison.Ordinal))
					return;

				textSearch = value;
				RaisePropertyChanged(nameof(TextSearch));
			}
		}

		string pendingTasksText;

		public string PendingTasksText
		{
			get { return pendingTasksText; }
			set
			{
				if (string.Equals(pendingTasksText, value, StringComparison.Ordinal))
					return;

				pendingTasksText = value;
				RaisePropertyChanged(nameof(PendingTasksText));
			}
		}

		bool sendFreightDocumentsSwitchState;

		/// <summary>
		/// Toggle state for one filter flag. The setter notifies the icon as well as itself because
		/// SendFreightDocumentsSwitchIcon has no backing field; without that call, a binding to the
		/// icon would keep showing the old image.
		/// </summary>
		public bool SendFreightDocumentsSwitchState
		{
			get { return sendFreightDocumentsSwitchState; }
			set
			{
				if (sendFreightDocumentsSwitchState == value)
					return;

				sendFreightDocumentsSwitchState = value;
				RaisePropertyChanged(nameof(SendFreightDocumentsSwitchIcon));
				RaisePropertyChanged(nameof(SendFreightDocumentsSwitchState));
			}
		}

		/// <summary>
		/// Derived image name: "filter_on" when the switch is true and "gps_off" otherwise. For
		/// example, after a tap turns the switch on, this getter returns "filter_on".
		/// </summary>
		public string SendFreightDocumentsSwitchIcon
		{
			get
			{
				return SendFreightDocumentsSwitchState ? "filter_on" : "gps_off";
			}
		}

		string sendFreightDocumentsText;

		public string SendFreightDocumentsText
		{
			get { return sendFreightDocumentsText; }
			set
			{
				if (string.Equals(sendFreightDocumentsText, value, StringComparison.Ordinal))
					return;

				sendFreightDocumentsText = value;
				RaisePropertyChanged(nameof(SendFreightDocumentsText));
			}
		}

		bool sendRejectedFreightDocumentsSwitchState;

		/// <summary>
		/// Follows the same pattern as the other switch states: writing the current value returns
		/// early, so neither the icon nor the state is re-notified.
		/// </summary>
		public bool SendRejectedFreightDocumentsSwitchState
		{
			get { return sendRejectedFreightDocumentsSwitchState; }
			set
			{
				if (sendRejectedFreightDocumentsSwitchState == value)
					return;

				sendRejectedFreightDocumentsSwitchState = value;
				RaisePropertyChanged(nameof(SendRejectedFreightDocumentsSwitchIcon));
				RaisePropertyChanged(nameof(SendRejectedFreightDocumentsSwitchState));
			}
		}

		public string SendRejectedFreightDocumentsSwitchIcon
		{
			get
			{
				return SendRejectedFreightDocumentsSwitchState ? "filter_on" : "gps_off";
			}
		}

		string sendRejectedFreightDocumentsText;

		public string SendRejectedFreightDocumentsText
		{
			get { return sendRejectedFreightDocumentsText; }
			set
			{
				if (string.Equals(sendRejectedFreightDocumentsText, value, StringComparison.Ordinal))
					return;

				sendRejectedFreightDocumentsText = value;
				RaisePropertyChanged(nameof(SendRejectedFreightDocumentsText));
			}
		}
		
		bool trailerCheckSwitchState;

		/// <summary>
		/// Mirrors IncludeTrailerCheck of the filter. It is set in Init, flipped by
		/// TrailerCheckSwitchTapped and read by ShowResults.
		/// </summary>
		public bool TrailerCheckSwitchState
		{
			get { return trailerCheckSwitchState; }
			set
			{
				if (trailerCheckSwitchState == value)
					return;

				trailerCheckSwitchState = value;
				RaisePropertyChanged(nameof(TrailerCheckSwitchIcon));
				RaisePropertyChanged(nameof(TrailerCheckSwitchState));
			}
		}

		public string TrailerCheckSwitchIcon
		{
			get
			{
				return TrailerCheckSwitchState ? "filter_on" : "gps_off";
			}
		}

		string trailerCheckText;

		public string TrailerCheckText
		{
			get { return trailerCheckText; }
			set
			{
				if (string.Equals(trailerCheckText, value, StringComparison.Ordinal))
					return;

				trailerCheckText = value;
				RaisePropertyChanged(nameof(TrailerCheckText));
			}
		}

		bool documentLoadSecuringSwitchState;

		/// <summary>
		/// Mirrors IncludeDocumentLoadSecuring, and its icon follows the same true/false rule as
		/// the other switches.
		/// </summary>
		public bool DocumentLoadSecuringSwitchState
		{
			get { return documentLoadSecuringSwitchState; }
			set
			{
				if (documentLoadSecuringSwitchState == value)
					return;

				documentLoadSecuringSwitchState = value;
				RaisePropertyChanged(nameof(DocumentLoadSecuringSwitchIcon));
				RaisePropertyChanged(nameof(DocumentLoadSecuringSwitchState));
			}
		}

		public string DocumentLoadSecuringSwitchIcon
		{
			get
			{
				return DocumentLoadSecuringSwitchState ? "filter_on" : "gps_off";
			}
		}


		string documentLoadSecuringText;

		public string DocumentLoadSecuringText
		{
			get { return documentLoadSecuringText; }
			set
			{
				if (string.Equals(documentLoadSecuringText, value, StringComparison.Ordinal))
					return;

				documentLoadSecuringText = value;
				RaisePropertyChanged(nameof(DocumentLoadSecuringText));
			}
		}

		bool recordArrivalDepartureSwitchState;

		/// <summary>
		/// Maps to the filter field spelled IncludedRecordArrivalDeparture, both when loading in
		/// Init and when saving in ShowResults.
		/// </summary>
		public bool RecordArrivalDepartureSwitchState
		{
			get { return recordArrivalDepartureSwitchState; }
			set
			{
				if (recordArrivalDepartureSwitchState == value)
					return;

				recordArrivalDepartureSwitchState = value;
				RaisePropertyChanged(nameof(RecordArrivalDepartureSwitchIcon));
				RaisePropertyChanged(nameof(RecordArrivalDepartureSwitchState));
			}
		}

		public string RecordArrivalDepartureSwitchIcon
		{
			get
			{
				return RecordArrivalDepartureSwitchState ? "filter_on" : "gps_off";
			}
		}

		string recordArrivalDepartureText;

		public string RecordArrivalDepartureText
		{
			get { return recordArrivalDepartureText; }
			set
			{
				if (string.Equals(recordArrivalDepartureText, value, StringComparison.Ordinal))
					return;

				recordArrivalDepartureText = value;
				RaisePropertyChanged(nameof(RecordArrivalDepartureText));
			}
		}

		/// <summary>
		/// Section heading text only; no switch or filter field is tied to it.
		/// </summary>
		string typeOfOrderText;

		public string TypeOfOrderText
		{
			get { return typeOfOrderText; }
			set
			{
				if (string.Equals(typeOfOrderText, value, StringComparison.Ordinal))
					return;

				typeOfOrderText = value;
				RaisePropertyChanged(nameof(TypeOfOrderText));
			}
		}

		/// <summary>
		/// Heading for the road pair of loading-only and unloading-only switches.
		/// </summary>
		string transportsRoadText;

		public string TransportsRoadText
		{
			get { return transportsRoadText; }
			set
			{
				if (string.Equals(transportsRoadText, value, StringComparison.Ordinal))
					return;

				transportsRoadText = value;
				RaisePropertyChanged(nameof(TransportsRoadText));
			}
		}

		bool transportsRoadLoadingOnlySwitchState;

		/// <summary>
		/// Road loading-only flag. It is independent of the road unloading-only flag, and nothing
		/// here clears one when the other is set, so both may be on at once.
		/// </summary>
		public bool TransportsRoadLoadingOnlySwitchState
		{
			get { return transportsRoadLoadingOnlySwitchState; }
			set
			{
				if (transportsRoadLoadingOnlySwitchState == value)
					return;

				transportsRoadLoadingOnlySwitchState = value;
				RaisePropertyChanged(nameof(TransportsRoadLoadingOnlySwitchIcon));
				RaisePropertyChanged(nameof(TransportsRoadLoadingOnlySwitchState));
			}
		}

		public string TransportsRoadLoadingOnlySwitchIcon
		{
			get
			{
				return TransportsRoadLoadingOnlySwitchState ? "filter_on" : "gps_off";
			}
		}

		string transportsRoadLoadingOnlyText;

		public string TransportsRoadLoadingOnlyText
		{
			get { return transportsRoadLoadingOnlyText; }
			set
			{
				if (string.Equals(transportsRoadLoadingOnlyText, value, StringComparison.Ordinal))
					return;

				transportsRoadLoadingOnlyText = value;
				RaisePropertyChanged(nameof(TransportsRoadLoadingOnlyText));
			}
		}

		bool transportsRoadUnLoadingOnlySwitchState;

		/// <summary>
		/// This property is spelled UnLoading while its icon below is spelled Unloading. The setter
		/// names the icon explicitly, so renaming either one must keep this nameof call in step, or
		/// the icon binding stops updating.
		/// </summary>
		public bool TransportsRoadUnLoadingOnlySwitchState
		{
			get { return transportsRoadUnLoadingOnlySwitchState; }
			set
			{
				if (transportsRoadUnLoadingOnlySwitchState == value)
					return;

				transportsRoadUnLoadingOnlySwitchState = value;
				RaisePropertyChanged(nameof(TransportsRoadUnloadingOnlySwitchIcon));
				RaisePropertyChanged(nameof(TransportsRoadUnLoadingOnlySwitchState));
			}
		}

		/// <summary>
		/// Icon for the road unloading-only switch, derived from
		/// TransportsRoadUnLoadingOnlySwitchState.
		/// </summary>
		public string TransportsRoadUnloadingOnlySwitchIcon
		{
			get
			{
				return TransportsRoadUnLoadingOnlySwitchState ? "filter_on" : "gps_off";
			}
		}

		string transportsRoadUnloadingOnlyText;

		/// <summary>
		/// Gets the same translation key as the trucking unloading label; see
		/// PreinitializeTranslations.
		/// </summary>
		public string TransportsRoadUnloadingOnlyText
		{
			get { return transportsRoadUnloadingOnlyText; }
			set
			{
				if (string.Equals(transportsRoadUnloadingOnlyText, value, StringComparison.Ordinal))
					return;

				transportsRoadUnloadingOnlyText = value;
				RaisePropertyChanged(nameof(TransportsRoadUnloadingOnlyText));
			}
		}

		string transportsTruckingText;

		/// <summary>
		/// Heading for the trucking pair of loading-only and unloading-only switches.
		/// </summary>
		public string TransportsTruckingText
		{
			get { return transportsTruckingText; }
			set
			{
				if (string.Equals(transportsTruckingText, value, StringComparison.Ordinal))
					return;

				transportsTruckingText = value;
				RaisePropertyChanged(nameof(TransportsTruckingText));
			}
		}

		bool transportsTruckingLoadingOnlySwitchState;

		/// <summary>
		/// Trucking loading-only flag. It is kept apart from the road flag of the same kind and is
		/// saved to its own filter field.
		/// </summary>
		public bool TransportsTruckingLoadingOnlySwitchState
		{
			get { return transportsTruckingLoadingOnlySwitchState; }
			set
			{
				if (transportsTruckingLoadingOnlySwitchState == value)
					return;

				transportsTruckingLoadingOnlySwitchState = value;
				RaisePropertyChanged(nameof(TransportsTruckingLoadingOnlySwitchIcon));
				RaisePropertyChanged(nameof(TransportsTruckingLoadingOnlySwitchState));
			}
		}

		public string TransportsTruckingLoadingOnlySwitchIcon
		{
			get
			{
				return TransportsTruckingLoadingOnlySwitchState ? "filter_on" : "gps_off";
			}
		}

		string transportsTruckingLoadingOnlyText;

		public string TransportsTruckingLoadingOnlyText
		{
			get { return transportsTruckingLoadingOnlyText; }
			set
			{
				if (string.Equals(transportsTruckingLoadingOnlyText, value, StringComparison.Ordinal))
					return;

				transportsTruckingLoadingOnlyText = value;
				RaisePropertyChanged(nameof(TransportsTruckingLoadingOnlyText));
			}
		}

		bool transportsTruckingUnloadingOnlySwitchState;

		/// <summary>
		/// Trucking unloading-only flag, mapped to IncludeTransportsTruckingUnLoadingOnly in both
		/// Init and ShowResults.
		/// </summary>
		public bool TransportsTruckingUnloadingOnlySwitchState
		{
			get { return transportsTruckingUnloadingOnlySwitchState; }
			set
			{
				if (transportsTruckingUnloadingOnlySwitchState == value)
					return;

				transportsTruckingUnloadingOnlySwitchState = value;
				RaisePropertyChanged(nameof(TransportsTruckingUnloadingOnlySwitchIcon));
				RaisePropertyChanged(nameof(TransportsTruckingUnloadingOnlySwitchState));
			}
		}

		public string TransportsTruckingUnloadingOnlySwitchIcon
		{
			get
			{
				return TransportsTruckingUnloadingOnlySwitchState ? "filter_on" : "gps_off";
			}
		}

		string transportsTruckingUnloadingOnlyText;

		public string TransportsTruckingUnloadingOnlyText
		{
			get { return transportsTruckingUnloadingOnlyText; }
			set
			{
				if (string.Equals(transportsTruckingUnloadingOnlyText, value, StringComparison.Ordinal))
					return;

				transportsTruckingUnloadingOnlyText = value;
				RaisePropertyChanged(nameof(TransportsTruckingUnloadingOnlyText));
			}
		}

		string transportsButtonText;

		/// <summary>
		/// Label for the button bound to TransportsRoundButtonCommand.
		/// </summary>
		public string TransportsButtonText
		{
			get { return transportsButtonText; }
			set
			{
				if (string.Equals(transportsButtonText, value, StringComparison.Ordinal))
					return;

				transportsButtonText = value;
				RaisePropertyChanged(nameof(TransportsButtonText));
			}
		}

		ICommand sendFreightDocumentsSwitchCommand;

		/// <summary>
		/// Command properties are assigned in the constructor. The setter compares with
		/// object.Equals against the current command, so reassigning the same instance raises no
		/// notification.
		/// </summary>
		public ICommand SendFreightDocumentsSwitchCommand
		{
			get { return sendFreightDocumentsSwitchCommand; }
			set
			{
				if (Equals(SendFreightDocumentsSwitchCommand, value))
					return;

				sendFreightDocumentsSwitchCommand = value;
				RaisePropertyChanged(nameof(SendFreightDocumentsSwitchCommand));
			}
		}

		ICommand sendRejectedFreightDocumentsSwitchCommand;

		public ICommand SendRejectedFreightDocumentsSwitchCommand
		{
			get { return sendRejectedFreightDocumentsSwitchCommand; }
			set
			{
				if (Equals(SendRejectedFreightDocumentsSwitchCommand, value))
					return;

				sendRejectedFreightDocumentsSwitchCommand = value;
				RaisePropertyChanged(nameof(SendRejectedFreightDocumentsSwitchCommand));
			}
		}

		ICommand trailerCheckSwitchCommand;

		public ICommand TrailerCheckSwitchCommand
		{
			get { return trailerCheckSwitchCommand; }
			set
			{
				if (Equals(TrailerCheckSwitchCommand, value))
					return;

				trailerCheckSwitchCommand = value;
				RaisePropertyChanged(nameof(TrailerCheckSwitchCommand));
			}
		}

		ICommand documentLoadSecuringSwitchCommand;

		public ICommand DocumentLoadSecuringSwitchCommand
		{
			get { return documentLoadSecuringSwitchCommand; }
			set
			{
				if (Equals(DocumentLoadSecuringSwitchCommand, value))
					return;

				documentLoadSecuringSwitchCommand = value;
				RaisePropertyChanged(nameof(DocumentLoadSecuringSwitchCommand));
			}
		}

		ICommand recordArrivalDepartureSwitchCommand;

		public ICommand RecordArrivalDepartureSwitchCommand
		{
			get { return recordArrivalDepartureSwitchCommand; }
			set
			{
				if (Equals(RecordArrivalDepartureSwitchCommand, value))
					return;

				recordArrivalDepartureSwitchCommand = value;
				RaisePropertyChanged(nameof(RecordArrivalDepartureSwitchCommand));
			}
		}

		ICommand transportsRoadLoadingOnlySwitchCommand;

		public ICommand TransportsRoadLoadingOnlySwitchCommand
		{
			get { return transportsRoadLoadingOnlySwitchCommand; }
			set
			{
				if (Equals(TransportsRoadLoadingOnlySwitchCommand, value))
					return;

				transportsRoadLoadingOnlySwitchCommand = value;
				RaisePropertyChanged(nameof(TransportsRoadLoadingOnlySwitchCommand));
			}
		}

		ICommand transportsRoadUnloadingOnlySwitchCommand;

		public ICommand TransportsRoadUnloadingOnlySwitchCommand
		{
			get { return transportsRoadUnloadingOnlySwitchCommand; }
			set
			{
				if (Equals(TransportsRoadUnloadingOnlySwitchCommand, value))
					return;

				transportsRoadUnloadingOnlySwitchCommand = value;
				RaisePropertyChanged(nameof(TransportsRoadUnloadingOnlySwitchCommand));
			}
		}

		ICommand transportsTruckingLoadingOnlySwitchCommand;

		public ICommand TransportsTruckingLoadingOnlySwitchCommand
		{
			get { return transportsTruckingLoadingOnlySwitchCommand; }
			set
			{
				if (Equals(TransportsTruckingLoadingOnlySwitchCommand, value))
					return;

				transportsTruckingLoadingOnlySwitchCommand = value;
				RaisePropertyChanged(nameof(TransportsTruckingLoadingOnlySwitchCommand));
			}
		}

		ICommand transportsTruckingUnloadingOnlySwitchCommand;

		public ICommand TransportsTruckingUnloadingOnlySwitchCommand
		{
			get { return transportsTruckingUnloadingOnlySwitchCommand; }
			set
			{
				if (Equals(TransportsTruckingUnloadingOnlySwitchCommand, value))
					return;

				transportsTruckingUnloadingOnlySwitchCommand = value;
				RaisePropertyChanged(nameof(TransportsTruckingUnloadingOnlySwitchCommand));
			}
		}

		ICommand closeCommand;

		/// <summary>
		/// Bound to the close action; the constructor wraps Close in an async lambda.
		/// </summary>
		public ICommand CloseCommand
		{
			get { return closeCommand; }
			set
			{
				if (Equals(CloseCommand, value))
					return;

				closeCommand = value;
				RaisePropertyChanged(nameof(CloseCommand));
			}
		}

		ICommand transportsRoundButtonCommand;

		/// <summary>
		/// Bound to the results button; the constructor wires it to ShowResults.
		/// </summary>
		public ICommand TransportsRoundButtonCommand
		{
			get { return transportsRoundButtonCommand; }
			set
			{
				if (Equals(TransportsRoundButtonCommand, value))
					return;

				transportsRoundButtonCommand = value;
				RaisePropertyChanged(nameof(TransportsRoundButtonCommand));
			}
		}

		/// <summary>
		/// Wires every switch command to its tap handler and sets up the two navigation commands.
		/// No filter data is loaded here; that waits for Init.
		/// </summary>
		public FilterPageModel(ISettingsRepository settingsRepository)
		{
			_settingsRepository = settingsRepository;

			SendFreightDocumentsSwitchCommand = new Command(SendFreightDocumentsSwitchTapped);
			SendRejectedFreightDocumentsSwitchCommand = new Command(SendRejectedFreightDocumentsSwitchTapped);
			TrailerCheckSwitchCommand = new Command(TrailerCheckSwitchTapped);
			DocumentLoadSecuringSwitchCommand = new Command(DocumentLoadSecuringSwitchTapped);
			RecordArrivalDepartureSwitchCommand = new Command(RecordArrivalDepartureSwitchTapped);
			TransportsRoadLoadingOnlySwitchCommand = new Command(TransportsRoadLoadingOnlySwitchTapped);
			TransportsRoadUnloadingOnlySwitchCommand = new Command(TransportsRoadUnloadingOnlySwitchTapped);
			TransportsTruckingLoadingOnlySwitchCommand = new Command(TransportsTruckingLoadingOnlySwitchTapped);
			TransportsTruckingUnloadingOnlySwitchCommand = new Command(TransportsTruckingUnloadingOnlySwitchTapped);

			// Command takes a synchronous Action, so the async methods run inside async lambdas.
			// Execute therefore returns before Close or ShowResults completes.
			CloseCommand = new Command(async () => await Close());
			TransportsRoundButtonCommand = new Command(async () => await ShowResults());
		}

		/// <summary>
		/// Runs base.Init first, then awaits the stored filter. Because the method is async void,
		/// the caller continues before the switches are set. The switches update through their
		/// setters and notifications once the repository returns.
		/// </summary>
		public override async void Init(object initData)
		{
			base.Init(initData);

			// A null from the repository falls back to a new LeistungenFilter, so the reads below
			// always have an instance. In that case the switches take whatever defaults that type
			// provides.
			_transportsFilter = await _settingsRepository.GetTransportsFilter() ?? new LeistungenFilter();

			// Each assignment goes through the property setter, so bound views refresh, and for
			// switches the icons refresh too; a value equal to the current one raises nothing.
			TextSearch = _transportsFilter.TextSearch;

			SendFreightDocumentsSwitchState = _transportsFilter.IncludeSendFreightDocuments;
			SendRejectedFreightDocumentsSwitchState = _transportsFilter.IncludeSendRejectedFreightDocuments;
			TrailerCheckSwitchState = _transportsFilter.IncludeTrailerCheck;
			DocumentLoadSecuringSwitchState = _transportsFilter.IncludeDocumentLoadSecuring;
			RecordArrivalDepartureSwitchState = _transportsFilter.IncludedRecordArrivalDeparture;
			TransportsRoadLoadingOnlySwitchState = _transportsFilter.IncludeTransportsRoadLoadingOnly;
			TransportsRoadUnLoadingOnlySwitchState = _transportsFilter.IncludeTransportsRoadUnLoadingOnly;
			TransportsTruckingLoadingOnlySwitchState = _transportsFilter.IncludeTransportsTruckingLoadingOnly;
			TransportsTruckingUnloadingOnlySwitchState = _transportsFilter.IncludeTransportsTruckingUnLoadingOnly;
		}

		/// <summary>
		/// Fills every label from TranslationsService after the base implementation has run,
		/// passing false as the second argument for every key.
		/// </summary>
		protected override void PreinitializeTranslations()
		{
			base.PreinitializeTranslations();

			LabelFilterText = TranslationsService.Translate("filtern__50691", false);
			SearchByKeywordsText = TranslationsService.Translate("stichwortsuche", false);
			EnterSearchTermText = TranslationsService.Translate("suchbegriff_eingeben", false);
			PendingTasksText = TranslationsService.Translate("offene_aufgaben", false);
			SendFreightDocumentsText = TranslationsService.Translate("frachtdokumente_senden", false);
			SendRejectedFreightDocumentsText = TranslationsService.Translate("abgelehnte_frachtdokumente_senden", false);
			TrailerCheckText = TranslationsService.Translate("trailercheck", false);
			DocumentLoadSecuringText = TranslationsService.Translate("ladungssicherung_dokumentieren__50694", false);
			// Combined label made of two separate translations joined with a slash, so each half
			// is looked up on its own.
			RecordArrivalDepartureText = TranslationsService.Translate("ankunft_erfassen", false) + "/" + TranslationsService.Translate("abfahrt_erfassen", false);
			TypeOfOrderText = TranslationsService.Translate("art_des_auftrages", false);
			TransportsRoadText = TranslationsService.Translate("transporte_strasse", false);
			// The road and trucking loading-only and unloading-only labels reuse the same two
			// keys, so both pairs of switches read identically.
			TransportsRoadLoadingOnlyText = TranslationsService.Translate("nur_beladung", false);
			TransportsRoadUnloadingOnlyText = TranslationsService.Translate("nur_entladung", false);
			TransportsTruckingText = TranslationsService.Translate("transporte_trucking", false);
			TransportsTruckingLoadingOnlyText = TranslationsService.Translate("nur_beladung", false);
			TransportsTruckingUnloadingOnlyText = TranslationsService.Translate("nur_entladung", false);
			TransportsButtonText = TranslationsService.Translate("ergebnisse_anzeigen", false);
		}

		/// <summary>
		/// Pops the page without a filter result and without calling SetTransportsFilter. Switches
		/// toggled on the page are therefore not saved, and the stored filter stays as it was.
		/// </summary>
		async Task Close()
		{
			await CoreMethods.PopPageModel(true, false);
		}

		/// <summary>
		/// Flips the switch first and logs afterwards, so the analytics event carries the new
		/// state: a switch at false becomes true, and true is logged. Only the property changes
		/// here; nothing is persisted until ShowResults.
		/// </summary>
		void SendFreightDocumentsSwitchTapped()
		{
			SendFreightDocumentsSwitchState = !SendFreightDocumentsSwitchState;
			Analytics.LogFirebaseEventWGSActionFilter("send_freight_document", SendFreightDocumentsSwitchState);
		}

		/// <summary>
		/// Follows the same order as the other handlers: toggle, then log the resulting state under
		/// this switch's own event name.
		/// </summary>
		void SendRejectedFreightDocumentsSwitchTapped()
		{
			SendRejectedFreightDocumentsSwitchState = !SendRejectedFreightDocumentsSwitchState;
			Analytics.LogFirebaseEventWGSActionFilter("send_freight_document_rejected", SendRejectedFreightDocumentsSwitchState);
		}

		/// <summary>
		/// Toggles the trailer-check flag and logs the value it now holds.
		/// </summary>
		void TrailerCheckSwitchTapped()
		{
			TrailerCheckSwitchState = !TrailerCheckSwitchState;
			Analytics.LogFirebaseEventWGSActionFilter("trailercheck", TrailerCheckSwitchState);
		}


		/// <summary>
		/// Toggles DocumentLoadSecuringSwitchState and logs the result under its own event name.
		/// </summary>
		void DocumentLoadSecuringSwitchTapped()
		{
			DocumentLoadSecuringSwitchState = !DocumentLoadSecuringSwitchState;
			Analytics.LogFirebaseEventWGSActionFilter("documentation_secure_load", DocumentLoadSecuringSwitchState);
		}

		/// <summary>
		/// Toggles the single switch that covers both arrival and departure, and logs the new
		/// value.
		/// </summary>
		void RecordArrivalDepartureSwitchTapped()
		{
			RecordArrivalDepartureSwitchState = !RecordArrivalDepartureSwitchState;
			Analytics.LogFirebaseEventWGSActionFilter("confirm_arrival_departure", RecordArrivalDepartureSwitchState);
		}

		/// <summary>
		/// Toggles the road loading-only switch; the road unloading-only switch is left as it is.
		/// </summary>
		void TransportsRoadLoadingOnlySwitchTapped()
		{
			TransportsRoadLoadingOnlySwitchState = !TransportsRoadLoadingOnlySwitchState;
			Analytics.LogFirebaseEventWGSActionFilter("road_loading_only", TransportsRoadLoadingOnlySwitchState);
		}


		/// <summary>
		/// Writes the UnLoading-spelled state property, which is the one ShowResults reads, and
		/// logs its new value.
		/// </summary>
		void TransportsRoadUnloadingOnlySwitchTapped()
		{
			TransportsRoadUnLoadingOnlySwitchState = !TransportsRoadUnLoadingOnlySwitchState;
			Analytics.LogFirebaseEventWGSActionFilter("road_off_loading_only", TransportsRoadUnLoadingOnlySwitchState);
		}

		/// <summary>
		/// Toggles the trucking loading-only switch and logs the new value under the trucking event
		/// name, separate from the road one.
		/// </summary>
		void TransportsTruckingLoadingOnlySwitchTapped()
		{
			TransportsTruckingLoadingOnlySwitchState = !TransportsTruckingLoadingOnlySwitchState;
			Analytics.LogFirebaseEventWGSActionFilter("trucking_loading_only", TransportsTruckingLoadingOnlySwitchState);
		}


		/// <summary>
		/// Toggles the trucking unloading-only switch; like every handler here, it logs after the
		/// toggle.
		/// </summary>
		void TransportsTruckingUnloadingOnlySwitchTapped()
		{
			TransportsTruckingUnloadingOnlySwitchState = !TransportsTruckingUnloadingOnlySwitchState;
			Analytics.LogFirebaseEventWGSActionFilter("trucking_off_loading_only", TransportsTruckingUnloadingOnlySwitchState);
		}

		/// <summary>
		/// Builds a fresh LeistungenFilter from the current properties rather than editing the
		/// loaded one, marks it IsSetByUser = true, saves it, then pops the page with it as the
		/// result. For example, if only the trailer-check switch is on and TextSearch is "abc", the
		/// saved and returned filter has IncludeTrailerCheck true, every other Include flag false,
		/// and TextSearch "abc".
		/// </summary>
		async Task ShowResults()
		{
			var leistungenFilter = new LeistungenFilter
			{
				TextSearch = TextSearch,
				IncludeSendFreightDocuments = SendFreightDocumentsSwitchState,
				IncludeSendRejectedFreightDocuments= SendRejectedFreightDocumentsSwitchState,
				IncludeTrailerCheck = TrailerCheckSwitchState,
				IncludeDocumentLoadSecuring = DocumentLoadSecuringSwitchState,
				IncludedRecordArrivalDeparture = RecordArrivalDepartureSwitchState,
				IncludeTransportsRoadLoadingOnly = TransportsRoadLoadingOnlySwitchState,
				IncludeTransportsRoadUnLoadingOnly = TransportsRoadUnLoadingOnlySwitchState,
				IncludeTransportsTruckingLoadingOnly = TransportsTruckingLoadingOnlySwitchState,
				IncludeTransportsTruckingUnLoadingOnly = TransportsTruckingUnloadingOnlySwitchState,
				IsSetByUser = true
			};

			// The save is awaited before navigation, so the repository already holds the new
			// filter when the page is popped.
			await _settingsRepository.SetTransportsFilter(leistungenFilter);

			// BeginInvokeOnMainThread queues the pop on the main thread and returns at once, so
			// ShowResults completes before the navigation itself does. The filter passed back is
			// the same instance that was just saved.
			MainThread.BeginInvokeOnMainThread(async () => await CoreMethods.PopPageModel(leistungenFilter, true, false));
		}
	}
}
