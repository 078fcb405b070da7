// Stands in for the phone channel's SDK: logs analytics, level and ad calls, answers switches and texts from sdk.json, never takes a payment.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Sdk
{
	public static class Channel
	{
		static Dictionary<string, JsonElement> sSettings;

		// Set only by a test that needs a payment to go through; the game and the player never set it.
		public static bool TestPaid { get; set; }

		static JsonElement Setting(string key)
		{
			if (sSettings == null)
			{
				string path = Path.Combine(AppContext.BaseDirectory, "Sdk", "sdk.json");
				sSettings = File.Exists(path)
					? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
					: new Dictionary<string, JsonElement>();
			}
			JsonElement value;
			return sSettings.TryGetValue(key, out value) ? value : default(JsonElement);
		}

		public static int Switch(string name) { JsonElement v = Setting(name); return v.ValueKind == JsonValueKind.Number ? v.GetInt32() : 0; }
		public static string Text(string name) { JsonElement v = Setting(name); return v.ValueKind == JsonValueKind.String ? v.GetString() : ""; }

		public static void Event(string kind, string name, string value) { Log("event " + kind + " " + name + " " + value); }
		public static void Ad(string place, bool show) { Log((show ? "ad show " : "ad hide ") + place); }

		public static bool Pay(string item)
		{
			Log("pay " + item + (TestPaid ? ": paid" : ": unpaid"));
			return TestPaid;
		}

		static void Log(string line) { Console.WriteLine("[sdk] " + line); }
	}
}
