/*
 * Looks up the localized contact page for a language code. The lookup table is built once per
 * instance and keyed by uppercase two-letter codes.
 */
using System;
using System.Collections.Generic;

namespace GalroVex.Mobile.App.Helpers
{
    public class ContactUrls
    {
        /// <summary>
        /// Holds 27 entries. Keys are uppercase, so lookups must upper-case the input first. The
        /// path segment after the language varies, because each URL uses its own localized page
        /// name. Adding a language means adding one entry here; no other change is needed for the
        /// lookup to find it.
        /// </summary>
        Dictionary<string, string> _urls = new Dictionary<string, string>
            {
                {"CS", "https://www.carrier-portal.example/cs/kontakt"},
                {"BG", "https://www.carrier-portal.example/bg/kontakt"},
                {"DE", "https://www.carrier-portal.example/de/kontakt"},
                {"DA", "https://www.carrier-portal.example/da/kontakt"},
                {"ET", "https://www.carrier-portal.example/et/kontaktisik"},
                {"ES", "https://www.carrier-portal.example/es/contacto"},
                {"FI", "https://www.carrier-portal.example/fi/yhteydenotto"},
                {"FR", "https://www.carrier-portal.example/fr/contact"},
                {"EN", "https://www.carrier-portal.example/en/contact"},
                {"EL", "https://www.carrier-portal.example/el/epikoinonia"},
                {"HR", "https://www.carrier-portal.example/hr/kontakt"},
                {"HU", "https://www.carrier-portal.example/hu/kapcsolattartas"},
                {"IT", "https://www.carrier-portal.example/it/contatto"},
                {"LT", "https://www.carrier-portal.example/lt/kontaktai"},
                {"LV", "https://www.carrier-portal.example/lv/kontakti"},
                {"NL", "https://www.carrier-portal.example/nl/contact"},
                {"NO", "https://www.carrier-portal.example/no/kontakt"},
                {"PL", "https://www.carrier-portal.example/pl/kontakt"},
                {"PT", "https://www.carrier-portal.example/pt/contacto"},
                {"RO", "https://www.carrier-portal.example/ro/contact"},
                {"SR", "https://www.carrier-portal.example/sr/kontakt"},
                {"RU", "https://www.carrier-portal.example/ru/kontakt"},
                {"SV", "https://www.carrier-portal.example/sv/kontakt"},
                {"SL", "https://www.carrier-portal.example/sl/kontakt"},
                {"SK", "https://www.carrier-portal.example/sk/kontakt"},
                {"TR", "https://www.carrier-portal.example/tr/iletisim"},
                {"UK", "https://www.carrier-portal.example/uk/kontakt"}
            };

        /// <summary>
        /// The code is upper-cased before lookup, so "de" finds the "DE" entry. A code with no
        /// entry throws KeyNotFoundException instead of falling back to a default, and a null code
        /// throws before the lookup.
        /// </summary>
        public string GetContactUrl(string lng)
        {
            return _urls[lng.ToUpper()];
        }
    }
}
