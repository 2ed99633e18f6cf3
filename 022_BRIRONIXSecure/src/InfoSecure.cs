/*
 * Encrypts and decrypts text under a key string. The public pair only convert between text and
 * bytes: UTF-8 on the plain side and Base64 on the cipher side. Encrypt and Decrypt do the work,
 * and both get their key from CreateAes, so Decrypt reverses Encrypt when it is given the same key
 * string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;


namespace BRIRONIX.Secure
{
    /// <summary>
    /// Text protection with AES: the key string is stretched into the cipher key, each call uses
    /// a fresh IV kept in front of the cipher text, and the result travels as Base64.
    /// </summary>
    public static class InfoSecure
    {
        /// <summary>
        /// The salt is constant, so a key string always derives the same key. Only the random IV
        /// makes two encryptions of one text differ.
        /// </summary>
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("BRIRONIX.Secure");

        public static string GARTEVIOEncrypt(string text, string key)
        {
            return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(text), key));
        }

        public static string GARTEVIODecrypt(string text, string key)
        {
            return Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(text), key));
        }

        internal static byte[] Encrypt(byte[] data, string key)
        {
            using (Aes aes = CreateAes(key))
            using (MemoryStream ms = new MemoryStream())
            {
                aes.GenerateIV();
                // The IV is written before the CryptoStream wraps the stream, so the output is the
                // 16-byte IV followed by the cipher text. For example, 5 bytes of text give 16 +
                // 16 = 32 bytes, which is 44 Base64 characters.
                ms.Write(aes.IV, 0, aes.IV.Length);
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(data, 0, data.Length);
                }
                // Disposing the CryptoStream at the end of the inner block writes the final padded
                // block. ToArray must come after that, and it still works on the closed
                // MemoryStream.
                return ms.ToArray();
            }
        }

        internal static byte[] Decrypt(byte[] data, string key)
        {
            using (Aes aes = CreateAes(key))
            {
                // BlockSize is in bits, so 128 / 8 gives the 16 IV bytes that Encrypt put in
                // front. Data shorter than that makes Array.Copy throw.
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                }
            }
        }

        private static Aes CreateAes(string key)
        {
            Aes aes = Aes.Create();
            // PBKDF2 with HMAC-SHA1 (the default of this constructor) and 1000 iterations.
            // GetBytes(32) gives a 256-bit key, so the cipher is AES-256.
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(key, Salt, 1000))
            {
                aes.Key = derive.GetBytes(32);
            }
            return aes;
        }
    }
}
