/*
 * Encrypts and decrypts strings with Triple DES behind a static facade. Setting Key builds one
 * shared Simple3Des whose key comes from a SHA1 hash of the key text, and Encrypt and Decrypt both
 * use that instance. Text is encoded as UTF-16 before encryption and returned as Base64, so
 * Decrypt reads only what Encrypt wrote under the same key.
 */
namespace Priletra.Security;

using System;
using System.Security.Cryptography;
using System.Text;

public class Crypto
{
    public class Pwd
    {
        public enum enHashAlgorithm
        {
            MD5,
            SHA1,
            SHA256,
            SHA384,
            SHA512
        }
    }// class

    private static Simple3Des? s;
    public static string Key
    {
        set => s = new Simple3Des(value);
    }
    /// <summary>
    /// Key must be set first: until then s is null and the null-forgiving access throws
    /// NullReferenceException. Setting Key again replaces the instance for every caller.
    /// </summary>
    public static string? Encrypt(string PlainText) => s!.EncryptData(PlainText);

    public static string? Decrypt(string EncryptedText) => s!.DecryptData(EncryptedText);

    private sealed class Simple3Des
    {
        private byte[] TruncateHash(string key, int length)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                var keyBytes = Encoding.Unicode.GetBytes(key);
                var hash = sha1.ComputeHash(keyBytes);
                // SHA1 yields 20 bytes. Resize cuts them to 8 for the IV (BlockSize 64 / 8), or
                // pads them with zeros to 24 for the default 192-bit key.
                Array.Resize(ref hash, length);
                return hash;
            }
        }

        private readonly TripleDES TripleDes = TripleDES.Create();
        public Simple3Des(string key)
        {
            TripleDes.Key = TruncateHash(key, TripleDes.KeySize / 8);
            TripleDes.IV = TruncateHash("", TripleDes.BlockSize / 8);
        }

        public string? EncryptData(string? plaintext)
        {
            if (plaintext is null)
            {
                return null;
            }

            byte[] plaintextBytes = Encoding.Unicode.GetBytes(plaintext);
            System.IO.MemoryStream ms = new();
            CryptoStream encStream = new(ms, TripleDes.CreateEncryptor(), CryptoStreamMode.Write);
            encStream.Write(plaintextBytes, 0, plaintextBytes.Length);
            // Without FlushFinalBlock the padded last block would never reach ms, and the Base64
            // output would be short.
            encStream.FlushFinalBlock();
            return Convert.ToBase64String(ms.ToArray());
        }

        public string DecryptData(string encryptedtext)
        {
            // Blank input gives an empty string instead of an error. Non-Base64 text still throws
            // FormatException on the next line.
            if (string.IsNullOrWhiteSpace(encryptedtext)) { return string.Empty; }
            var encryptedBytes = Convert.FromBase64String(encryptedtext);
            System.IO.MemoryStream ms = new();
            var decStream = new CryptoStream(ms, this.TripleDes.CreateDecryptor(), CryptoStreamMode.Write);
            decStream.Write(encryptedBytes, 0, encryptedBytes.Length);
            decStream.FlushFinalBlock();
            return Encoding.Unicode.GetString(ms.ToArray());
        }
    }// class

}// class
