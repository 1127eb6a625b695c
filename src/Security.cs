using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SecureData
{
    /// <summary>
    /// AES with a 256-bit key derived from the key string (SHA-256). Encrypt puts a fresh random IV
    /// in front of the cipher bytes and gives the whole as Base64; Decrypt reads it back.
    /// </summary>
    public class Security
    {
        public static string Encrypt(string text, string key)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = deriveKey(key);
                aes.GenerateIV();
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text);
                    return Convert.ToBase64String(aes.IV.Concat(encryptor.TransformFinalBlock(plain, 0, plain.Length)).ToArray());
                }
            }
        }

        public static string Decrypt(string text, string key)
        {
            byte[] data = Convert.FromBase64String(text);
            using (Aes aes = Aes.Create())
            {
                aes.Key = deriveKey(key);
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        private static byte[] deriveKey(string key)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
        }
    }
}
