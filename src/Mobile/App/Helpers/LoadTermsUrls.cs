/*
 * Looks up the localized terms page URL for a language code. The table is built once per instance
 * and keyed by uppercase two-letter codes.
 */
using System;
using System.Collections.Generic;

namespace GalroVex.Mobile.App.Helpers
{
    public class LoadTermsUrls
    {

        /// <summary>
        /// Holds 27 entries that follow one pattern: only the lowercase language segment differs,
        /// and the rest of the path is identical. It covers the same 27 codes as the contact URL
        /// table, so adding a language to one table usually means checking the other for a matching
        /// key.
        /// </summary>
        Dictionary<string, string> _urls = new Dictionary<string, string>
            {
                {"CS", "https://secure.carrier-portal.example/cs/public/protected/agb"},
                {"BG", "https://secure.carrier-portal.example/bg/public/protected/agb"},
                {"DE", "https://secure.carrier-portal.example/de/public/protected/agb"},
                {"DA", "https://secure.carrier-portal.example/da/public/protected/agb"},
                {"ET", "https://secure.carrier-portal.example/et/public/protected/agb"},
                {"ES", "https://secure.carrier-portal.example/es/public/protected/agb"},
                {"FI", "https://secure.carrier-portal.example/fi/public/protected/agb"},
                {"FR", "https://secure.carrier-portal.example/fr/public/protected/agb"},
                {"EN", "https://secure.carrier-portal.example/en/public/protected/agb"},
                {"EL", "https://secure.carrier-portal.example/el/public/protected/agb"},
                {"HR", "https://secure.carrier-portal.example/hr/public/protected/agb"},
                {"HU", "https://secure.carrier-portal.example/hu/public/protected/agb"},
                {"IT", "https://secure.carrier-portal.example/it/public/protected/agb"},
                {"LT", "https://secure.carrier-portal.example/lt/public/protected/agb"},
                {"LV", "https://secure.carrier-portal.example/lv/public/protected/agb"},
                {"NL", "https://secure.carrier-portal.example/nl/public/protected/agb"},
                {"NO", "https://secure.carrier-portal.example/no/public/protected/agb"},
                {"PL", "https://secure.carrier-portal.example/pl/public/protected/agb"},
                {"PT", "https://secure.carrier-portal.example/pt/public/protected/agb"},
                {"RO", "https://secure.carrier-portal.example/ro/public/protected/agb"},
                {"SR", "https://secure.carrier-portal.example/sr/public/protected/agb"},
                {"RU", "https://secure.carrier-portal.example/ru/public/protected/agb"},
                {"SV", "https://secure.carrier-portal.example/sv/public/protected/agb"},
                {"SL", "https://secure.carrier-portal.example/sl/public/protected/agb"},
                {"SK", "https://secure.carrier-portal.example/sk/public/protected/agb"},
                {"TR", "https://secure.carrier-portal.example/tr/public/protected/agb"},
                {"UK", "https://secure.carrier-portal.example/uk/public/protected/agb"}
            };
        /// <summary>
        /// The input is upper-cased before lookup, so "en" finds "EN". An unlisted code throws
        /// KeyNotFoundException and a null code throws, because there is no fallback language.
        /// </summary>
        public string GetTermsPageUrl(string lng)
        {
            return _urls[lng.ToUpper()];
        }
    }
}
