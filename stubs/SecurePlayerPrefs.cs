// Stand-in for the SecurePlayerPrefs plug-in: values are kept in PlayerPrefs, AES-encrypted with a
// key made from the password, and read back decrypted.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class SecurePlayerPrefs
{
	public static void SetString (string key, string value, string password)
	{
		using (Aes aes = Aes.Create ()) {
			aes.Key = SHA256.HashData (Encoding.UTF8.GetBytes (password));
			byte[] cipher = aes.EncryptCbc (Encoding.UTF8.GetBytes (value), aes.IV);
			PlayerPrefs.SetString (key, Convert.ToBase64String (aes.IV.Concat (cipher).ToArray ()));
		}
	}

	public static string GetString (string key, string defaultValue, string password)
	{
		if (!PlayerPrefs.HasKey (key))
			return defaultValue;
		byte[] data = Convert.FromBase64String (PlayerPrefs.GetString (key));
		using (Aes aes = Aes.Create ()) {
			aes.Key = SHA256.HashData (Encoding.UTF8.GetBytes (password));
			return Encoding.UTF8.GetString (aes.DecryptCbc (data.AsSpan (16), data.AsSpan (0, 16)));
		}
	}

	public static int GetInt (string key, string defaultValue, string password)
	{
		return int.Parse (GetString (key, defaultValue, password));
	}
}
