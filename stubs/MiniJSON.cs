// Stand-in for the MiniJSON decoder: JSON into Hashtable, ArrayList, string, double, bool and null,
// handed on to System.Text.Json. Text that is not JSON decodes to null.
using System.Collections;
using System.Text.Json;

public static class MiniJSON
{
	public static object jsonDecode(string json)
	{
		try
		{
			using (JsonDocument document = JsonDocument.Parse(json))
			{
				return MiniJSON.Decode(document.RootElement);
			}
		}
		catch (JsonException)
		{
			return null;
		}
	}

	private static object Decode(JsonElement element)
	{
		switch (element.ValueKind)
		{
		case JsonValueKind.Object:
			Hashtable table = new Hashtable();
			foreach (JsonProperty property in element.EnumerateObject())
			{
				table[property.Name] = MiniJSON.Decode(property.Value);
			}
			return table;
		case JsonValueKind.Array:
			ArrayList list = new ArrayList();
			foreach (JsonElement item in element.EnumerateArray())
			{
				list.Add(MiniJSON.Decode(item));
			}
			return list;
		case JsonValueKind.String:
			return element.GetString();
		case JsonValueKind.Number:
			return element.GetDouble();
		case JsonValueKind.True:
		case JsonValueKind.False:
			return element.GetBoolean();
		default:
			return null;
		}
	}
}
