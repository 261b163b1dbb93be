using System;
using System.Security.Cryptography;
using System.Text;

namespace DailyHoroscopeMobile.Classes
{
    public static class Encryption
    {
        /// <summary>
        /// AES with a key and IV made from the key text, so the same text and key always give the
        /// same Base64 result.
        /// </summary>
        public static string Encrypt(string text, string key)
        {
            using (var sha = SHA256.Create())
            using (var aes = Aes.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
                aes.Key = hash;
                byte[] iv = new byte[16];
                Array.Copy(sha.ComputeHash(hash), iv, 16);
                aes.IV = iv;
                byte[] plain = Encoding.UTF8.GetBytes(text);
                using (var encryptor = aes.CreateEncryptor())
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }
    }
}
