// Stand-in for the SaveData helper script (a free Unity asset that stores serializable classes under keys as
// JSON and writes them all to one file); written from its callers. GetClass answers a copy of what was stored
// (or the default when the key is absent), Save writes the store to SaveData.json under
// Application.persistentDataPath, and the store is read from that file on first use.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

public static class SaveData
{
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };
	static Dictionary<string, string> store;

	static string file { get { return Path.Combine(Application.persistentDataPath, "SaveData.json"); } }

	static Dictionary<string, string> Store()
	{
		if (store != null) return store;
		store = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
		return store;
	}

	public static T GetClass<T>(string key, T defaultValue)
	{
		string json;
		return Store().TryGetValue(key, out json) ? JsonSerializer.Deserialize<T>(json, options) : defaultValue;
	}

	public static void SetClass<T>(string key, T value) { Store()[key] = JsonSerializer.Serialize(value, options); }

	public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(Store())); }

	// Forgets the store in memory: the next use reads the file again, as a new start of the player does.
	public static void Forget() { store = null; }
}
