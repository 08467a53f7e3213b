// Stand-in for the AvoEx AES Encryptor asset: AES-128 (CBC, PKCS7) through System.Security.Cryptography,
// with the project's key and the caller's IV. A wrong key, IV or padding gives null, as CSVDataLoader expects.
using System;
using System.Security.Cryptography;
using System.Text;

namespace AvoEx
{
    public static class AesEncryptor
    {
        /// <summary>The project's key: its first 16 UTF-8 bytes are the AES key.</summary>
        const string keyString = "local-stand-in-k";

        static byte[] key()
        {
            byte[] k = new byte[16];
            byte[] all = Encoding.UTF8.GetBytes(keyString);
            Array.Copy(all, k, Math.Min(16, all.Length));
            return k;
        }

        public static byte[] DecryptIV(byte[] buffer, byte[] IV)
        {
            try
            {
                using (Aes aes = Aes.Create())
                {
                    aes.Key = key();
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
