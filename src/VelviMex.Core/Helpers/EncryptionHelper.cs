/*
 * Encrypts and decrypts strings with AES, going from UTF-16 text to Base64 and back. Both methods
 * derive the key and IV from the same constant passphrase and fixed salt through
 * Rfc2898DeriveBytes. Decrypt can read Encrypt's output only while both keep that constant, that
 * salt and the same derivation order.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace VelviMex.Core.Helpers
{
    /// <summary>
    /// حفاظت اطلاعات
    /// </summary>
    public class EncryptionHelper
    {
        private const string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";

        /// <summary>
        ///     رمزنگاری رشته
        /// </summary>
        /// <param name="clearText">رشته ی رمزنگاری نشده</param>
        /// <returns>رشته ی رمزنگاری شده</returns>
        public static string Encrypt(string clearText)
        {
            var clearBytes = Encoding.Unicode.GetBytes(clearText);

            using var encryptor = Aes.Create();

            var pdb = new Rfc2898DeriveBytes(EncryptionKey,
                new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });

            // The 32 key bytes are read before the 16 IV bytes from one derivation stream. Decrypt
            // must read them in the same order, or it gets a different key and IV.
            encryptor.Key = pdb.GetBytes(32);
            encryptor.IV = pdb.GetBytes(16);

            using var ms = new MemoryStream();

            using var cs = new CryptoStream(ms, encryptor.CreateEncryptor(), CryptoStreamMode.Write);

            cs.Write(clearBytes, 0, clearBytes.Length);

            // Close writes the final padded block into the memory stream. Calling ToArray before
            // it would lose that block.
            cs.Close();

            // Because the key and IV are fixed, equal inputs always give equal Base64 output.
            clearText = Convert.ToBase64String(ms.ToArray());

            return clearText;
        }

        /// <summary>
        ///     ازهم گشودن رمز یک رشته
        /// </summary>
        /// <param name="cipherText">رشته ی رمزنگاری شده</param>
        /// <returns>رشته ی اصلی</returns>
        public static string Decrypt(string cipherText)
        {
            // Base64 never contains spaces, so spaces are turned back into plus signs. This undoes
            // URL form decoding, which turns plus signs into spaces.
            cipherText = cipherText.Replace(" ", "+");
            // Text that is not valid Base64 throws FormatException here.
            var cipherBytes = Convert.FromBase64String(cipherText);

            using var encryptor = Aes.Create();

            var pdb = new Rfc2898DeriveBytes(EncryptionKey,
                new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });

            encryptor.Key = pdb.GetBytes(32);
            encryptor.IV = pdb.GetBytes(16);

            using var ms = new MemoryStream();

            using var cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write);

            cs.Write(cipherBytes, 0, cipherBytes.Length);

            // A different key or altered bytes normally fail here with a CryptographicException
            // during padding removal.
            cs.Close();

            cipherText = Encoding.Unicode.GetString(ms.ToArray());

            return cipherText;
        }
    }
}
