/*
 * Manages the app's language. It picks a supported upper-case two-letter code from settings or the
 * device culture and downloads translations for that code in two remote requests. It merges the
 * results, stores them in settings and swaps them into the translation service, and it formats
 * dates and times for the current code. The keys of _supportedLanguages are the supported codes,
 * and each maps to its display name. The first time PullTranslations runs, it ignores any
 * requested code, then adopts and saves the device language and records that this has been done.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models.Translation;
using Refit;

namespace GalroVex.Mobile.App.Services;

public class LanguageService : ILanguageService
{

	private readonly ISettingsRepository _settingsRepository;
	private readonly ITranslationService _translationService;
	private readonly ILanguageRemote _languageRemote;



	#region Static Values

	/// <summary>
	/// Keys are upper-case; GetDeviceLanguage and GetLanguageName upper-case their input first,
	/// because lookups here are case-sensitive.
	/// </summary>
	private readonly Dictionary<string, string> _supportedLanguages = new Dictionary<string, string>
	{
		// LanguageName
		{ "CS", "Česky" },
		{ "BG", "Български" },
		{ "DE", "Deutsch" },
		{ "DA", "Dansk" },
		{ "ET", "Eesti" },
		{ "ES", "Español" },
		{ "FI", "Suomi" },
		{ "FR", "Français" },
		{ "EN", "English" },
		{ "EL", "Ελληνικά" },
		{ "HR", "Hrvatski" },
		{ "HU", "Magyarul" },
		{ "IT", "Italiano" },
		{ "LT", "Lietuvių" },
		{ "LV", "Latviešu" },
		{ "NL", "Nederlands" },
		{ "NO", "Norsk" },
		{ "PL", "Polski" },
		{ "PT", "Português" },
		{ "RO", "Română" },
		{ "SR", "Srpski" },
		{ "RU", "Русский" },
		{ "SV", "Svenska" },
		{ "SL", "Slovensko" },
		{ "SK", "Slovensky" },
		{ "TR", "Türkçe" },
		{ "UK", "Українська" }
	};

	#endregion

	public LanguageService(IHttpClientService httpClientService, ISettingsRepository settingsRepository, ITranslationService translationService)
	{
		_settingsRepository = settingsRepository;
		_translationService = translationService;
		_languageRemote = RestService
			.For<ILanguageRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
	}

	public string GetDeviceLanguage()
	{
		// The device code is usually lower case such as "de"; it is returned in upper case, like
		// the keys and the fallback "EN".
		var deviceLngCode = CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToUpper();
		// For example, a Japanese culture yields "JA", which is not a key, so the method falls
		// back to "EN".
		if (_supportedLanguages.ContainsKey(deviceLngCode))
		{
			return deviceLngCode;
		}

		return "EN";
	}

	public async Task<string> GetCurrentSelectedLanguage()
	{
		var currentLanguage = await _settingsRepository.GetLanguageCode();

		// A missing or blank stored code falls back to the device language, but that fallback is
		// not saved.
		if (string.IsNullOrWhiteSpace(currentLanguage))
		{
			currentLanguage = GetDeviceLanguage();
		}

		return currentLanguage;
	}
	
	public async Task ChangeLanguage(string newLanguage)
	{
		// Translations are fetched before the code is saved, so if the download throws, the stored
		// language setting stays unchanged.
		await PullTranslations(newLanguage);
		await _settingsRepository.SetLanguageCode(newLanguage);
	}

	public async Task PullTranslations(string? lngCode = null)
	{
		// This flag records whether the device language has been adopted once; until it is set,
		// the lngCode argument is ignored and the device code is both used and saved.
		var initialLoad = await _settingsRepository.GetConsideredDeviceLanguage();
		 
		if (!initialLoad)
		{
			//Setup new default language
			lngCode = GetDeviceLanguage();
			await _settingsRepository.SetLanguageCode(lngCode);
			await _settingsRepository.SetConsideredDeviceLanguage(true);
		}
		else if (lngCode == null)
		{
			// With the flag already set and no argument, the stored code is used as is.
			lngCode = await _settingsRepository.GetLanguageCode();
		}

		//Load Language from Remote
		var tranlations1Req = new TbTranslationRequest()
		{
#pragma warning disable CS8603 // Possible null reference return.
#pragma warning disable CS8620 // Argument cannot be used for parameter due to differences in the nullability of reference types.
			Keys = TranslationService.GetDefaultLngTranslations1().Select(x => x.Key).ToArray(),
#pragma warning restore CS8620 // Argument cannot be used for parameter due to differences in the nullability of reference types.
#pragma warning restore CS8603 // Possible null reference return.
			Language = lngCode
		};
		
		// The first request asks only for the keys of default set 1; its dictionary then receives
		// the keys of set 2 below.
		var translations = await _languageRemote.GetTranslations(tranlations1Req);
		
		var tranlations2Req = new TbTranslationRequest()
		{
#pragma warning disable CS8603 // Possible null reference return.
#pragma warning disable CS8620 // Argument cannot be used for parameter due to differences in the nullability of reference types.
			Keys = TranslationService.GetDefaultLngTranslations2().Select(x => x.Key).ToArray(),
#pragma warning restore CS8620 // Argument cannot be used for parameter due to differences in the nullability of reference types.
#pragma warning restore CS8603 // Possible null reference return.
			Language = lngCode,
		};
		
		foreach (var item in await _languageRemote.GetTranslations(tranlations2Req))
		{
			// Add throws on a duplicate key, so a key returned by both requests aborts the load
			// before anything is stored.
			translations.Add(item.Key,item.Value);
		}

		// The merged set is saved first and then made live in the translation service.
		await _settingsRepository.SetTranlationSet(translations);
		_translationService.ReplaceTranslationSet(translations);
	}

	public string GetFlagIconName(string lngCode)
	{
		// For example, "DE" gives "fahne_de".
		return "fahne_" + lngCode.ToLower();
	}

	public string GetLanguageName(string lngCode)
	{
		// The indexer throws KeyNotFoundException for a code that is not a supported key.
		return _supportedLanguages[lngCode.ToUpper()];
	}

	public List<string> GetSupportedLanguages()
	{
#pragma warning disable CS8603 // Possible null reference return.
		// Sorted by code, not by display name, for example BG, CS, DA, DE.
		return _supportedLanguages.Keys.OrderBy(x => x).ToList();
#pragma warning restore CS8603 // Possible null reference return.
	}

	public async Task<string> ConvertDateToString(DateTime? date)
	{
		if (!date.HasValue)
		{
			return string.Empty;
		}

		string lngCode = await GetCurrentSelectedLanguage();
		// Without a format string, the value uses the culture's general pattern, short date
		// followed by long time; the step below cuts off the time part.
		var datestring = date.Value.ToString(CultureInfo.CreateSpecificCulture(lngCode));

		// For HU and SL, the text is cut at the last space and the spaces inside the date are
		// removed; for other codes, everything up to the first space is kept.
		if (lngCode == "HU" || lngCode == "SL")
		{
			datestring = datestring.Substring(0, datestring.LastIndexOf(" ")).Replace(" ", "");
		}
		else
		{
			datestring = datestring.Substring(0, datestring.IndexOf(" "));
		}

		return datestring;
	}
	
	public string ConvertDateToString(DateTime? date, string lngCode)
	{
		if (!date.HasValue)
		{
			return string.Empty;
		}

		// Same trimming as the async overload, but with an explicit code instead of the stored or
		// device one.
		var datestring = date.Value.ToString(CultureInfo.CreateSpecificCulture(lngCode));

		if (lngCode == "HU" || lngCode == "SL")
		{
			datestring = datestring.Substring(0, datestring.LastIndexOf(" ")).Replace(" ", "");
		}
		else
		{
			datestring = datestring.Substring(0, datestring.IndexOf(" "));
		}

		return datestring;
	}

	public async Task<string> ConvertTimeToString(TimeSpan? time)
	{
		if (!time.HasValue)
		{
			return string.Empty;
		}

		string lngCode = await GetCurrentSelectedLanguage();
		var Sprache = new CultureInfo(lngCode);
		// The colon must be escaped in TimeSpan custom formats; hh gives two-digit hours, for
		// example 9 hours 5 minutes becomes 09:05.
		var timestring = time.Value.ToString(@"hh\:mm", Sprache);

		return timestring;
	}

	public async Task<string> ConvertDateAndTimeToString(DateTime? date)
	{
		if (!date.HasValue)
		{
			return string.Empty;
		}

		var datestring = await ConvertDateToString(date);
		var timestring = await ConvertTimeToString(date.Value.TimeOfDay);
		string datetimestring = datestring + " " + timestring;
		return datetimestring;
	}

	public async Task<string> ConvertDateAndTimeToStringSpecific(DateTime? date)
	{
		if (!date.HasValue)
		{
			return string.Empty;
		}

		string datetimestring;

		// A value whose hour, minute and second are all zero returns the date alone; milliseconds
		// are not checked.
		if (date.Value.Hour == 0 && date.Value.Minute == 0 && date.Value.Second == 0)
		{
			datetimestring = await ConvertDateToString(date) ?? "";
			return datetimestring;
		}

		var datestring = await ConvertDateToString(date);
		var timestring = await ConvertTimeToString(date.Value.TimeOfDay);
		datetimestring = datestring + ", " + timestring;
		return datetimestring;
	}

	public async Task<string> ConvertDateToStringNamed(DateTime? date)
	{
		if (!date.HasValue)
		{
			return string.Empty;
		}
		string lngCode = await GetCurrentSelectedLanguage();
		var lang = new CultureInfo(lngCode);
		// Abbreviated day name, day without a leading zero and abbreviated month in the chosen
		// culture, followed by that culture's short time pattern.
		string fmt = "ddd d MMM";
		//Thu 21 Mar 04:25 PM
		var datetsmpstring = date.Value.Date.ToString(fmt, lang) + " " + date.Value.ToString(lang.DateTimeFormat.ShortTimePattern);
		return datetsmpstring;

	}
}
