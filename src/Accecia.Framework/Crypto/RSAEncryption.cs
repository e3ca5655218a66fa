/*
 * Encrypts UTF-8 text with RSA into Base64 and back, loading the given XML key into a new provider
 * for each call; null input gives null.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Accecia.Framework.Crypto
{
    /// <summary>
    /// RSA encryption of short texts, with keys given as the XML strings of RSACryptoServiceProvider.
    /// </summary>
    public static class RSAEncryption
    {
        public static string Encrypt(string publicKey, string text)
        {
            if (text == null)
                return null;

            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(publicKey);
                // The true argument selects OAEP padding, and Decrypt passes true as well; the
                // UTF-8 bytes must fit the key's OAEP limit or Encrypt throws a
                // CryptographicException.
                return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(text), true));
            }
        }

        public static string Decrypt(string privateKey, string encryptedText)
        {
            if (encryptedText == null)
                return null;

            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(privateKey);
                return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(encryptedText), true));
            }
        }
    }
}
