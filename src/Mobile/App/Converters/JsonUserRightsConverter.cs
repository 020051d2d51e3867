/*
 * Reads a comma-separated rights string from JSON into a combined UserRights flags value. Writing
 * is switched off through CanWrite.
 */
using GalroVex.Shared.Models.Authentication;

using Newtonsoft.Json;

namespace GalroVex.Mobile.App.Converters;

/// <summary>
/// JsonConverter.
/// </summary>
public class JsonUserRightsConverter : JsonConverter<UserRights>
{
  /// <summary>
  /// CanRead.
  /// </summary>
  public override bool CanRead => true;

  public override UserRights ReadJson(JsonReader reader, Type objectType, UserRights existingValue, bool hasExistingValue, JsonSerializer serializer)
  {
    var userRightsString = reader.Value.ToString().Split(",").ToList();
    // The result starts as CONNECT, so CONNECT is always set, even when no item parses.
    var userRights = UserRights.CONNECT;

    foreach (var userRightsStringItem in userRightsString)
    {
      // Items that do not match a UserRights name (ignoring case) are skipped, and every match is
      // ORed into the result.
      if (Enum.TryParse<UserRights>(userRightsStringItem, ignoreCase: true, out var result))
      {
        userRights |= result;
      }
    }

    return userRights;
  }

  /// <summary>
  /// CanWrite.
  /// </summary>
  public override bool CanWrite => false;

  public override void WriteJson(JsonWriter writer, UserRights value, JsonSerializer serializer)
  {
    throw new NotImplementedException();
  }
}
