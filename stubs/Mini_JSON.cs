// Stand-in for the Mini_JSON script: jsonDecode parses JSON text with System.Text.Json and returns
// objects as Hashtable, arrays as ArrayList, numbers as double, strings, bools and null.
using System.Collections;
using System.Text.Json;

public class Mini_JSON
{
	public static object jsonDecode(string json)
	{
		using (JsonDocument document = JsonDocument.Parse(json))
		{
			return Convert(document.RootElement);
		}
	}

	static object Convert(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty property in element.EnumerateObject())
					table[property.Name] = Convert(property.Value);
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in element.EnumerateArray())
					list.Add(Convert(item));
				return list;
			case JsonValueKind.Number:
				return element.GetDouble();
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}
}
