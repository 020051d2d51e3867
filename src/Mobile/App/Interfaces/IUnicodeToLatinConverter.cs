/*
 * Converts Unicode text to Latin, either one character or a whole string; each character yields a
 * string.
 */
namespace GalroVex.Mobile.App.Interfaces
{
    public interface IUnicodeToLatinConverter
    {
        string ConvertChar(char input);

        string Convert(string unicodeString);
    }
} // Interfaces
