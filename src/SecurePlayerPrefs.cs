/*
 * Stores strings in PlayerPrefs encrypted with a password, under the uppercase hex MD5 of the key
 * instead of the key itself. Every method hashes the key the same way, so HasKey and GetString
 * find what SetString wrote. SetString does not call PlayerPrefs.Save.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;


public static class SecurePlayerPrefs
{
    public static void SetString(string key, string value, string password)
    {
        DESEncryption encryptor = new DESEncryption ();
        string secureKey = GenerateMD5(key);
        string encryptedValue = encryptor.Encrypt (value, password);
        PlayerPrefs.SetString (secureKey, encryptedValue);
    }


    public static string GetString(string key, string password)
    {
        string secureKey = GenerateMD5 (key);

        if (PlayerPrefs.HasKey (secureKey))
        {
            DESEncryption encryptor = new DESEncryption ();
            string encryptedValue = PlayerPrefs.GetString (secureKey);
            string result;

            // A failed decryption leaves result as the empty string TryDecrypt sets, so the caller
            // gets the same value as for an absent key.
            encryptor.TryDecrypt (encryptedValue, password, out result);

            return result;
        } 
        else
        {
            return string.Empty;
        }
    }


    /// <summary>
    /// Only a missing key returns defaultValue; a key that is present but fails to decrypt still
    /// returns an empty string.
    /// </summary>
    public static string GetString(string key, string defaultValue, string password)
    {
        if (HasKey (key))
        {
            return GetString (key, password);
        }
        else
        {
            return defaultValue;
        }
    }


    public static bool HasKey(string key)
    {
        string secureKey = GenerateMD5 (key);
        return PlayerPrefs.HasKey (secureKey);
    }


    private static string GenerateMD5(string text)
    {
        MD5 md5 = MD5.Create ();
        byte[] bytes = Encoding.UTF8.GetBytes (text);
        byte[] hash = md5.ComputeHash (bytes);
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < hash.Length; i++) 
        {
            sb.Append (hash[i].ToString("X2"));
        }

        return sb.ToString ();
    }
}
