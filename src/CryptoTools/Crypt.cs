/*
 * Encrypts and decrypts strings with a passphrase in two separate schemes. Triple DES is keyed by
 * the MD5 hash of the passphrase's UTF-8 bytes. AES is keyed by the first 16 bytes of the SHA-256
 * hash of its ASCII bytes. Both use ECB mode, so no IV is stored, with the default PKCS7 padding,
 * and pass ciphertext around as Base64. Text only decrypts with the scheme and passphrase that
 * produced it, and a null or empty passphrase makes every method return null.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace CryptoTools
{
    public static class Crypt
    {
        /// <summary>
        /// An empty value is still encrypted: padding fills one 8-byte block, giving a 12-character
        /// Base64 string. A null value with a non-empty key throws from GetBytes.
        /// </summary>
        public static string TripleDESEncrypt(string value, string _key)
        {
            if (!string.IsNullOrEmpty(_key))
            {
                byte[] key = UTF8Encoding.UTF8.GetBytes(_key);
                byte[] data = UTF8Encoding.UTF8.GetBytes(value);
                MD5CryptoServiceProvider hashProvider = new MD5CryptoServiceProvider();
                TripleDESCryptoServiceProvider provider = new TripleDESCryptoServiceProvider();
                // MD5 gives 16 bytes, which Triple DES takes as a two-part key; output grows to
                // the next multiple of 8, e.g. 5 input bytes become 8 and 8 become 16.
                provider.Key = hashProvider.ComputeHash(key);
                provider.Mode = CipherMode.ECB;
                ICryptoTransform transform = (ICryptoTransform)provider.CreateEncryptor();
                byte[] res = transform.TransformFinalBlock(data, 0, data.Length);
                provider.Clear();
                return Convert.ToBase64String(res, 0, res.Length);
            }
            return null;
        }
        public static string TripleDESDecrypt(string value, string _key)
        {
            if (!string.IsNullOrEmpty(_key) && !string.IsNullOrEmpty(value))
            {
                byte[] key = UTF8Encoding.UTF8.GetBytes(_key);
                // Non-Base64 input throws FormatException here; ciphertext from another passphrase
                // usually fails the padding check in TransformFinalBlock and throws
                // CryptographicException.
                byte[] data = Convert.FromBase64String(value);
                MD5CryptoServiceProvider hashProvider = new MD5CryptoServiceProvider();
                TripleDESCryptoServiceProvider provider = new TripleDESCryptoServiceProvider();
                provider.Key = hashProvider.ComputeHash(key);
                provider.Mode = CipherMode.ECB;
                ICryptoTransform transform = (ICryptoTransform)provider.CreateDecryptor();
                byte[] res = transform.TransformFinalBlock(data, 0, data.Length);
                provider.Clear();
                return UTF8Encoding.UTF8.GetString(res);
            }
            return null;
        }

        public static string AESEncrypt(string data, string key)
        {
            // Unlike TripleDESEncrypt, an empty data string returns null rather than ciphertext.
            if (!string.IsNullOrEmpty(data) && !string.IsNullOrEmpty(key))
            {
                SHA256 sha = SHA256.Create();
                // Encoding.ASCII maps every non-ASCII character to '?', so passphrases differing
                // only in such characters give the same key.
                var hash = sha.ComputeHash(Encoding.ASCII.GetBytes(key));
                byte[] bHash = new byte[16];
                // Keeping 16 of the 32 hash bytes selects AES-128; output is whole 16-byte blocks,
                // e.g. 5 bytes give 16 and 16 bytes give 32.
                Array.Copy(hash, bHash, 16);
                Aes aes = Aes.Create();
                aes.Mode = CipherMode.ECB;
                aes.Key = bHash;
                MemoryStream ms = new MemoryStream();
                ICryptoTransform encryptor = aes.CreateEncryptor();
                CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);
                byte[] encryptedData = Encoding.UTF8.GetBytes(data);
                cs.Write(encryptedData, 0, encryptedData.Length);
                // FlushFinalBlock writes the padded last block into ms; reading ms before it would
                // drop that block.
                cs.FlushFinalBlock();
                byte[] result = ms.ToArray();
                ms.Close();
                cs.Close();
                string returnData = Convert.ToBase64String(result, 0, result.Length);
                return returnData;
            }
            return null;
        }
        public static string AESDecrypt(string data, string key)
        {
            if (!string.IsNullOrEmpty(data) && !string.IsNullOrEmpty(key))
            {
                SHA256 sha = SHA256.Create();
                var hash = sha.ComputeHash(Encoding.ASCII.GetBytes(key));
                byte[] bHash = new byte[16];
                Array.Copy(hash, bHash, 16);
                Aes aes = Aes.Create();
                aes.Mode = CipherMode.ECB;
                aes.Key = bHash;
                MemoryStream ms = new MemoryStream();
                ICryptoTransform encryptor = aes.CreateDecryptor();
                CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);
                string returnData = string.Empty;
                // The finally closes both streams even when parsing or the padding check throws;
                // those exceptions still reach the caller.
                try
                {
                    byte[] encryptedData = Convert.FromBase64String(data);
                    cs.Write(encryptedData, 0, encryptedData.Length);
                    cs.FlushFinalBlock();
                    byte[] result = ms.ToArray();
                    returnData = Encoding.UTF8.GetString(result, 0, result.Length);
                }
                finally
                {
                    ms.Close();
                    cs.Close();
                }
                return returnData;
            }
            return null;
        }
    }
}
