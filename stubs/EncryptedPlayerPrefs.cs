// Stand-in for the EncryptedPlayerPrefs plugin: values kept in PlayerPrefs, each beside a check
// value made from its name, its value and the keys; a value whose check fails reads as the default.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	public static string[] keys = new string[0];

	static string Check(string name, string value)
	{
		byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(name + "\n" + value + "\n" + string.Join("\n", keys)));
		return Convert.ToHexString(hash);
	}

	static void Set(string name, string value)
	{
		PlayerPrefs.SetString(name, value);
		PlayerPrefs.SetString(name + "#check", Check(name, value));
	}

	static string Get(string name)
	{
		string value = PlayerPrefs.GetString(name, null);
		return value != null && PlayerPrefs.GetString(name + "#check", "") == Check(name, value) ? value : null;
	}

	public static void SetInt(string name, int value) { Set(name, value.ToString()); }
	public static void SetFloat(string name, float value) { Set(name, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
	public static void SetString(string name, string value) { Set(name, value); }

	public static int GetInt(string name, int defaultValue) { int v; return int.TryParse(Get(name), out v) ? v : defaultValue; }
	public static float GetFloat(string name, float defaultValue)
	{
		float v;
		return float.TryParse(Get(name), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : defaultValue;
	}
	public static string GetString(string name, string defaultValue) { return Get(name) ?? defaultValue; }
}
