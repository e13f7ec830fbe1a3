// Stand-in for the small JSON reader and writer the game calls as Json: objects read as
// Dictionary<string, object>, arrays as List<object>, whole numbers as long and others as double.
// The work is handed on to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public static class Json
{
	/// <summary>The value the text holds, or null when it is no JSON.</summary>
	public static object Deserialize(string json)
	{
		try {
			using (JsonDocument document = JsonDocument.Parse(json))
				return Read(document.RootElement);
		}
		catch (JsonException) {
			return null;
		}
	}

	static object Read(JsonElement element)
	{
		switch (element.ValueKind) {
		case JsonValueKind.Object:
			return element.EnumerateObject().ToDictionary(p => p.Name, p => Read(p.Value));
		case JsonValueKind.Array:
			return element.EnumerateArray().Select(Read).ToList();
		case JsonValueKind.String:
			return element.GetString();
		case JsonValueKind.Number:
			long whole;
			return element.TryGetInt64(out whole) ? (object)whole : element.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}

	/// <summary>
	/// For the services' stand-ins: the value a file in the data folder holds, read once for each
	/// data folder (readFrom keeps the folder last read); null when it is read already or missing.
	/// </summary>
	internal static object ReadDataFile(string name, ref string readFrom)
	{
		if (readFrom == UnityEngine.Application.persistentDataPath)
			return null;
		readFrom = UnityEngine.Application.persistentDataPath;
		string path = System.IO.Path.Combine(readFrom, name);
		return System.IO.File.Exists(path) ? Deserialize(System.IO.File.ReadAllText(path)) : null;
	}

	public static string Serialize(object value)
	{
		return JsonSerializer.Serialize(value);
	}
}
