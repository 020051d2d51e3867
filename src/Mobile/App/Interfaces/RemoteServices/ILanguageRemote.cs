/*
 * Refit client that fetches translations for a TbTranslationRequest as a string-to-string
 * dictionary.
 */
using GalroVex.Shared.Models.Translation;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface ILanguageRemote
{
    [Post("/Language/GetTranslations")]
    Task<Dictionary<string, string>> GetTranslations(TbTranslationRequest request);
}
