// Stand-in for Anti-Cheat Toolkit: ObscuredPrefs on PlayerPrefs with the values stored as they are,
// and ObscuredString converting to and from string.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
		public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.GetString(key, defaultValue); }
		public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
	}

	public struct ObscuredString
	{
		readonly string value;
		ObscuredString(string value) { this.value = value; }
		public static implicit operator ObscuredString(string value) { return new ObscuredString(value); }
		public static implicit operator string(ObscuredString value) { return value.value; }
		public override string ToString() { return value; }
	}
}
