// Stand-in for the AvoEx AES Encryptor asset: AES-128 (CBC, PKCS7) through System.Security.Cryptography,
// with the project's key and the caller's IV. A wrong key, IV or padding gives null, as CSVDataLoader expects.
using System;
using System.Security.Cryptography;
using System.Text;

namespace AvoEx
{
    public static class AesEncryptor
    {
        /// <summary>The project's 16-byte AES key.</summary>
        static readonly byte[] key = Encoding.UTF8.GetBytes("local-stand-in-k");

        public static byte[] DecryptIV(byte[] buffer, byte[] IV)
        {
            try
            {
                using (Aes aes = Aes.Create())
                {
                    aes.Key = key;
                    return aes.DecryptCbc(buffer, IV, PaddingMode.PKCS7);
                }
            }
            catch (CryptographicException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
}
