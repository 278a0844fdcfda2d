using System;
using System.Security.Cryptography;
using System.Text;

namespace Assets.Scripts.Network
{
    /// <summary>
    /// AES-CBC of a string with a key given as text (16, 24 or 32 UTF-8 bytes); an empty key means
    /// DEFAULT_KEY. The result is Base64 of a random IV followed by the cipher text.
    /// </summary>
    public static class AES
    {
        public const string DEFAULT_KEY = "YOUR_AES_KEY_16B";

        public static string Encrypt(string plainText, string key)
        {
            using (Aes aes = Create(key))
            {
                byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);
                byte[] result = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(result, 0);
                cipher.CopyTo(result, aes.IV.Length);
                return Convert.ToBase64String(result);
            }
        }

        public static string Decrypt(string cipherText, string key)
        {
            using (Aes aes = Create(key))
            {
                byte[] data = Convert.FromBase64String(cipherText);
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(data, iv.Length, data.Length - iv.Length), iv);
                return Encoding.UTF8.GetString(plain);
            }
        }

        private static Aes Create(string key)
        {
            Aes aes = Aes.Create();
            aes.Key = Encoding.UTF8.GetBytes(string.IsNullOrEmpty(key) ? DEFAULT_KEY : key);
            return aes;
        }
    }
}
