using System.Globalization;

namespace GalroVex.Mobile.App.Converters;

/// <summary>
/// Wenn Null oder Leer gibt "-" zurück.
/// </summary>
public class FallbackIfNullOrWhitespaceConverter : IValueConverter
{
  /// <summary>
  /// Convert.
  /// </summary>
  public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
  {
    return ConvertInternal(value, parameter);
  }

  /// <summary>
  /// ConvertInternal.
  /// </summary>
  internal static string ConvertInternal(object value, object parameter)
  {
    // Non-string values pass this check, but "as string" turns them into null, so they are shown
    // as null, not "-".
    if (value is not null && (value is not string s || !string.IsNullOrWhiteSpace(s)))
    {
      return value as string;
    }

    // Null, empty and whitespace-only strings all become "-"; parameter is ignored.
    return "-";
  }

  /// <summary>
  /// ConvertBack.
  /// </summary>
  public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
}
