/*
 * Round-trips a user name through RSAEncryption with a fresh 2048-bit key, and checks that null
 * encrypts to null.
 */
using System.Security.Cryptography;
using Accecia.Framework.Crypto;
using Xunit;

namespace SymphonieTab.Tests
{
    public class SignInTests
    {
        [Fact]
        public void Credentials_encrypted_with_the_public_key_are_read_back_with_the_private_key()
        {
            using (var rsa = new RSACryptoServiceProvider(2048))
            {
                // With false, ToXmlString exports only the public parameters; the decryption below
                // uses true to include the private ones.
                var publicKey = rsa.ToXmlString(false);

                var encrypted = RSAEncryption.Encrypt(publicKey, "jdupont");

                Assert.NotEqual("jdupont", encrypted);
                Assert.Equal("jdupont", RSAEncryption.Decrypt(rsa.ToXmlString(true), encrypted));
                // A sign-in by user name sends no SID
                Assert.Null(RSAEncryption.Encrypt(publicKey, null));
            }
        }
    }
}
