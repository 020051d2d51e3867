/*
 * Declares language selection, pulling translations, flag and name lookup, and formatting of
 * nullable dates and times into strings.
 */
namespace GalroVex.Mobile.App.Interfaces.Services;

public interface ILanguageService
{
    string GetDeviceLanguage();
    Task<string> GetCurrentSelectedLanguage();
    List<string> GetSupportedLanguages();
    Task ChangeLanguage(string language);
    /// <summary>
    /// languageCode defaults to null when the caller omits it.
    /// </summary>
    Task PullTranslations(string languageCode = null);
    string GetFlagIconName(string lngCode);
    string GetLanguageName(string lngCode);
    Task<string> ConvertDateToString(DateTime? date);
    /// <summary>
    /// Unlike the other converters, this overload takes an explicit language code and returns
    /// synchronously.
    /// </summary>
    string ConvertDateToString(DateTime? date, string lngCode);
    Task<string> ConvertTimeToString(TimeSpan? date);
    Task<string> ConvertDateAndTimeToString(DateTime? date);
    Task<string> ConvertDateAndTimeToStringSpecific(DateTime? date);
    Task<string> ConvertDateToStringNamed(DateTime? date);
}
