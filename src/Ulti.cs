/*
 * Facebook Graph helpers for FBManager: DeserializeScores reads the "data" list of a scores
 * answer (JSON) into dictionaries and lists; GetPictureURL is the Graph query of a user's picture.
 */
using System.Collections.Generic;
using System.Text.Json;

public static class Ulti
{
    public static List<object> DeserializeScores(string response)
    {
        var scores = new List<object>();
        // A null or empty answer gives an empty list without parsing.
        if (string.IsNullOrEmpty(response))
            return scores;
        using (JsonDocument document = JsonDocument.Parse(response))
        {
            // Without a "data" property the list stays empty. Each array item is converted by
            // ToObject into plain dictionaries, lists, strings, numbers or booleans. These hold no
            // JsonElement, so they stay valid after the document is disposed at the end of the
            // using block.
            if (document.RootElement.TryGetProperty("data", out JsonElement data))
                foreach (JsonElement item in data.EnumerateArray())
                    scores.Add(ToObject(item));
        }
        return scores;
    }

    public static string GetPictureURL(string facebookID, int width, int height)
    {
        // Builds a relative Graph path. For example, ("42", 50, 50) gives
        // "/42/picture?width=50&height=50&redirect=false". The redirect=false parameter asks Graph
        // for a JSON description of the picture instead of the image itself.
        return "/" + facebookID + "/picture?width=" + width + "&height=" + height + "&redirect=false";
    }

    private static object ToObject(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                var dict = new Dictionary<string, object>();
                foreach (JsonProperty property in element.EnumerateObject())
                    dict[property.Name] = ToObject(property.Value);
                return dict;
            case JsonValueKind.Array:
                var list = new List<object>();
                foreach (JsonElement item in element.EnumerateArray())
                    list.Add(ToObject(item));
                return list;
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.Number:
                // Whole numbers that fit a long are boxed as long, and others as double. For
                // example, 7 becomes long 7 and 7.5 becomes double 7.5, so readers must cast to
                // match.
                return element.TryGetInt64(out long number) ? number : element.GetDouble();
            case JsonValueKind.True:
            case JsonValueKind.False:
                return element.GetBoolean();
            default:
                // JSON null and undefined values become null.
                return null;
        }
    }
}
