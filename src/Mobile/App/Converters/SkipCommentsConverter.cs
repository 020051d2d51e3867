/*
 * Converts between a JSON object and a Dictionary<string, string>. ReadJson skips comment tokens
 * before the object, between properties and before each value, and stores each value as text.
 * WriteJson writes every pair back as one flat object.
 */
using Newtonsoft.Json;

namespace GalroVex.Mobile.App.Converters;

/// <summary>
/// Reads and writes a string dictionary as a flat JSON object, skipping any comments in it.
/// </summary>
public class SkipCommentsConverter : JsonConverter<Dictionary<string, string>>
{
  public override Dictionary<string, string> ReadJson(JsonReader reader, Type objectType, Dictionary<string, string> existingValue, bool hasExistingValue, JsonSerializer serializer)
  {
    // Leading comments are passed over, so the null check and the object loop start at the real
    // value.
    while (reader.TokenType == JsonToken.Comment && reader.Read()) { }
    if (reader.TokenType == JsonToken.Null)
      return null;

    var dictionary = new Dictionary<string, string>();
    while (reader.Read() && reader.TokenType != JsonToken.EndObject)
    {
      if (reader.TokenType != JsonToken.PropertyName)
        continue;

      var key = (string)reader.Value;
      do { reader.Read(); } while (reader.TokenType == JsonToken.Comment);
      // Values are stored as text: a number 5 becomes "5", JSON null becomes a null entry, and a
      // repeated key keeps its last value.
      dictionary[key] = reader.Value?.ToString();
    }

    return dictionary;
  }

  public override void WriteJson(JsonWriter writer, Dictionary<string, string> value, JsonSerializer serializer)
  {
    writer.WriteStartObject();
    foreach (var pair in value)
    {
      writer.WritePropertyName(pair.Key);
      writer.WriteValue(pair.Value);
    }
    writer.WriteEndObject();
  }
}
