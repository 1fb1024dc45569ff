/*
 * Encrypts strings with DES under a key derived from a password, and reverses the process. Encrypt
 * makes a fresh random IV and derives an 8-byte key from the password with PBKDF2 (1000
 * iterations) salted by that IV. It outputs Base64 of the IV followed by the ciphertext.
 * TryDecrypt reads the first 8 bytes back as the IV and salt, derives the same key and decrypts
 * the rest; any failure yields false and an empty string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class DESEncryption : IEncryption
{
    private const int Iterations = 1000;

    public string Encrypt(string plainText, string password)
    {
        if (plainText == null)
            throw new ArgumentNullException("plainText");
        if (string.IsNullOrEmpty(password))
            throw new ArgumentNullException("password");
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.GenerateIV();
        Rfc2898DeriveBytes kd = new Rfc2898DeriveBytes(password, des.IV, Iterations);
        byte[] key = kd.GetBytes(8);
        using (MemoryStream memStream = new MemoryStream())
        {
            using (CryptoStream crypStream = new CryptoStream(memStream, des.CreateEncryptor(key, des.IV), CryptoStreamMode.Write))
            {
                // The IV goes into the underlying stream before any ciphertext, so it sits
                // unencrypted as the first 8 bytes.
                memStream.Write(des.IV, 0, des.IV.Length);
                byte[] data = Encoding.UTF8.GetBytes(plainText);
                crypStream.Write(data, 0, data.Length);
                // Flushing writes the final block, including padding; reading the memory stream
                // before this would miss it.
                crypStream.FlushFinalBlock();
                return Convert.ToBase64String(memStream.ToArray());
            }
        }
    }

    public bool TryDecrypt(string cipherText, string password, out string plainText)
    {
        // Empty input returns false rather than throwing, unlike Encrypt.
        if (string.IsNullOrEmpty(cipherText) || string.IsNullOrEmpty(password))
        {
            plainText = string.Empty;
            return false;
        }

        try
        {
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            using (MemoryStream ms = new MemoryStream(cipherBytes))
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                byte[] iv = new byte[8];
                ms.Read(iv, 0, iv.Length);
                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(password, iv, Iterations);
                byte[] keyBytes = key.GetBytes(8);
                using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(keyBytes, iv), CryptoStreamMode.Read))
                {
                    using (StreamReader sr = new StreamReader(cs))
                    {
                        plainText = sr.ReadToEnd();
                        return true;
                    }
                }
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            plainText = string.Empty;
            return false;
        }
    }
}
