/*
 * Encrypts and decrypts strings with AES, using a key derived from a fixed string, and passes the
 * ciphertext around as Base64 text. Encrypt turns the UTF-8 bytes of the input into Base64
 * ciphertext, and Decrypt reverses the process. Each call builds a fresh provider through
 * CreateCryptProvider and disposes of it afterwards. Neither method throws: empty input returns an
 * empty string. Any failure, such as bad Base64 or data that does not decrypt, is logged and also
 * returns an empty string, so callers cannot tell a failure from empty input.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    public static class EncryptionTool
    {
        #region Private Fields

        // DO NOT CHANGE THIS VALUE
        // if you change it, the stored password can't be decoded
        private static readonly string EncryptKey = "ENCRYPTION_KEY_PLACEHOLDER";

        #endregion

        #region Public Methods

        public static string Encrypt(string targetValue)
        {
            try
            {
                if (string.IsNullOrEmpty(targetValue))
                {
                    return string.Empty;
                }

                byte[] value = UTF8Encoding.UTF8.GetBytes(targetValue);
                byte[] encryptedValue;
                using (AesCryptoServiceProvider cryptProvider = CreateCryptProvider())
                {
                    using (var ic = cryptProvider.CreateEncryptor())
                    {
                        // TransformFinalBlock processes the whole buffer in one call and adds
                        // PKCS7 padding. For example, a 5-byte input becomes one 16-byte block,
                        // and a 16-byte input becomes two blocks.
                        encryptedValue = ic.TransformFinalBlock(value, 0, value.Length);
                    }
                }

                return Convert.ToBase64String(encryptedValue, 0, encryptedValue.Length);
            }
            catch (Exception exp)
            {
                Logger.Instance.Error(MessageId.Base, exp.Message);
                return string.Empty;
            }
        }

        public static string Decrypt(string targetValue)
        {
            try
            {
                if (string.IsNullOrEmpty(targetValue))
                {
                    return string.Empty;
                }

                byte[] value = Convert.FromBase64String(targetValue);
                byte[] decryptedValue;
                using (AesCryptoServiceProvider cryptProvider = CreateCryptProvider())
                {
                    using (var ic = cryptProvider.CreateDecryptor())
                    {
                        decryptedValue = ic.TransformFinalBlock(value, 0, value.Length);
                    }
                }

                return UTF8Encoding.UTF8.GetString(decryptedValue);
            }
            catch (Exception exp)
            {
                Logger.Instance.Error(MessageId.Base, exp.Message);
                return string.Empty;
            }
        }
        
        #endregion Public Methods

        #region Private Methods

        private static AesCryptoServiceProvider CreateCryptProvider()
        {
            // No IV is set or stored, and in ECB mode the key alone is enough for Decrypt to
            // reverse Encrypt.
            return new AesCryptoServiceProvider()
            {
                Key = GetAesKey(EncryptKey),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };
        }

        private static byte[] GetAesKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key", "Aes key can't be null!");
            }

            // Forces the key to exactly 32 characters, which gives a 256-bit AES key when every
            // character is one byte. For example, a 10-character key gets 22 '0' characters
            // appended, and a 40-character key loses its last 8.
            if (key.Length < 32)
            {
                key = key.PadRight(32, '0');
            }
            if (key.Length > 32)
            {
                key = key.Substring(0, 32);
            }

            return UTF8Encoding.UTF8.GetBytes(key);
        }

        #endregion Private Methods
    }
}
