// Stand-in for the EncryptedPlayerPrefs script (outside code, replaced): keeps the plain value under the same PlayerPrefs
// key and beside it a checksum made with the keys; a value whose checksum does not match reads as the default.
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	public static string[] keys;

	static string Checksum(string key, int value)
	{
		string text = string.Join("|", keys ?? new string[0]) + "|" + key + "|" + value;
		return System.Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text)));
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.SetString(key + "_sum", Checksum(key, value));
	}

	public static int GetInt(string key, int defaultValue = 0)
	{
		if (!PlayerPrefs.HasKey(key)) return defaultValue;
		int value = PlayerPrefs.GetInt(key);
		return PlayerPrefs.GetString(key + "_sum") == Checksum(key, value) ? value : defaultValue;
	}
}
