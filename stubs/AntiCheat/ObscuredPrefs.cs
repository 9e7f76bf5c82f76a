// Stand-in for the anti-cheat library's saved preferences: typed values kept in one JSON file
// (path from the PREFS_FILE setting, else a file in the system temp folder), read at start and
// written on every change. No encryption.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		static Dictionary<string, string> values;

		static ObscuredPrefs() { Engine.OnReset += () => values = null; }

		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("PREFS_FILE") ?? Path.Combine(Path.GetTempPath(), "game-prefs.json"); }
		}
		static Dictionary<string, string> Values
		{
			get
			{
				if(values == null)
				{
					string text = File.Exists(FilePath) ? File.ReadAllText(FilePath) : "";
					values = string.IsNullOrWhiteSpace(text) ? new Dictionary<string, string>() : JsonSerializer.Deserialize<Dictionary<string, string>>(text);
				}
				return values;
			}
		}
		static void Put(string key, char type, string value)
		{
			Values[key] = type + ":" + value;
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}
		/// <summary>The stored number, or 0 when the key is missing or was saved as another type.</summary>
		static double Number(string key, char type)
		{
			string v;
			if(!Values.TryGetValue(key, out v) || v[0] != type) return 0;
			return double.Parse(v.Substring(2), CultureInfo.InvariantCulture);
		}

		public static void SetNewCryptoKey(string key) {}
		public static void SetInt(string key, int value) { Put(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Put(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetBool(string key, bool value) { Put(key, 'b', value ? "1" : "0"); }
		public static void SetString(string key, string value) { Put(key, 's', value); }
		public static int GetInt(string key) { return (int)Number(key, 'i'); }
		public static float GetFloat(string key) { return (float)Number(key, 'f'); }
		public static bool GetBool(string key) { return Number(key, 'b') != 0; }
		public static string GetString(string key)
		{
			string v;
			return Values.TryGetValue(key, out v) && v[0] == 's' ? v.Substring(2) : "";
		}
		public static void DeleteKey(string key)
		{
			if(Values.Remove(key)) File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}
		public static void DeleteAll()
		{
			Values.Clear();
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}
	}
}

namespace CodeStage.AntiCheat.Storage
{
}
