/*
 * Turns a string into characters with codes up to 255. Cyrillic look-alikes and some Latin letters
 * with diacritics become plain Latin letters, and everything else above that range is removed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GalroVex.Mobile.App.Interfaces;

namespace GalroVex.Mobile.App.Helpers
{
    public class UnicodeToLatinConverter : IUnicodeToLatinConverter
    {
        public Dictionary<char, char> Chars;

        public UnicodeToLatinConverter()
        {
            //https://www.unicode.org/charts/

            Chars = new Dictionary<char, char>()
            {
                {'А', 'A'},
                {'В', 'B'},
                {'Е', 'E'},
                {'К', 'K'},
                {'М', 'M'},
                {'Н', 'H'},
                {'О', 'O'},
                {'Р', 'P'},
                {'С', 'C'},
                {'Т', 'T'},
                {'У', 'Y'},
                {'Х', 'X'},
                {'Ć', 'C'},
                {'Č', 'C'},
                {'Đ', 'D'},
                {'Š', 'S'},
                {'Ž', 'Z'}
            };
        }

        public string ConvertChar(char input)
        {
            //remove invalid chars
            var c = System.Convert.ToInt32(input) > 255 ? ' ' : input;
            // The table is keyed by the original char with c passed as the default. So 'Р' gives
            // 'P', and an unmapped char above 255 becomes a space. Trim then turns any space,
            // including an ordinary one in the input, into an empty string.
            return Chars.GetValueWithDefault(input, c).ToString().Trim();
        }

        public string Convert(string unicodeString)
        {
            // Null input gives an empty string rather than throwing.
            if (unicodeString == null)
            {
                return "";
            }

            var sb = new StringBuilder();

            foreach (var symbol in unicodeString)
                sb.Append(ConvertChar(symbol));

            return sb.ToString();
        }
    }
}
