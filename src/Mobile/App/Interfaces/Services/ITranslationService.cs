/*
 * Declares key-based translation, with optional upper-casing of the first letter or joining
 * several keys with a delimiter, plus translation set replacement and cache setup.
 */
namespace GalroVex.Mobile.App.Interfaces.Services;

public interface ITranslationService
{
	string Translate(string key, bool shouldUppercaseFirst = false);
    string Translate(string[] keys, string delimiter);
	void ReplaceTranslationSet(Dictionary<string, string> translations);
	Task EnsureTranslationCache();
	string Convert(string a);
	string ConvertChar(char a);
}
