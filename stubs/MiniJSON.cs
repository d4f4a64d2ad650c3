// Stand-in for the VK plugin's MiniJSON (no registry serves it): the parsing is System.Text.Json's.
using System.Linq;
using System.Text.Json;

namespace com.playGenesis.VkUnityPlugin.MiniJSON;

public static class Json {
	public static object Deserialize(string json) => Read(JsonDocument.Parse(json).RootElement);

	static object Read(JsonElement e) => e.ValueKind switch {
		JsonValueKind.Object => e.EnumerateObject().ToDictionary(p => p.Name, p => Read(p.Value)),
		JsonValueKind.Array => e.EnumerateArray().Select(Read).ToList(),
		JsonValueKind.String => e.GetString(),
		JsonValueKind.Number => e.TryGetInt64(out var l) ? (object)l : e.GetDouble(),
		JsonValueKind.Null => null,
		_ => e.GetBoolean()
	};
}
