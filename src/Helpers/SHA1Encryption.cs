/*
 * Turns a username and password into a Base64 string. The username is put into a fixed key
 * template to form a passphrase. PasswordDeriveBytes derives a 256-bit key from it using SHA1, a
 * fixed salt and two iterations. Rijndael in CBC mode with a fixed IV then encrypts the UTF-8
 * password. Because the salt and IV are constants, the same username and password always give the
 * same string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ZENROVIK.Helpers
{
    public class SHA1Encryption
    {
        #region PRIVATE PROPERTIES

        private static string UniversalKey = "UNIVERSAL_KEY_PLACEHOLDER:{0}";

        #endregion PRIVATE PROPERTIES

        #region PRIVATE METHODS

        private static string Encrypt(string plainText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            //Convert strings in UTF8 so bytes will be in proper order
            byte[] initVectorBytes = Encoding.UTF8.GetBytes(initVector);
            byte[] saltValueBytes = Encoding.UTF8.GetBytes(saltValue);
            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

            //Generate the key from a password and salt
            using (PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, saltValueBytes, hashAlgorithm, passwordIterations))
            {
                //Use Rijndael to encrypt the password
                byte[] keyBytes = password.GetBytes(keySize / 8);
                // keySize / 8 turns 256 bits into a 32-byte key. The default PKCS7 padding fills
                // out to 16-byte blocks, so a 5-byte password encrypts to 16 bytes, which Base64
                // writes as 24 characters.
                using (RijndaelManaged symmetricKey = new RijndaelManaged())
                {
                    symmetricKey.Mode = CipherMode.CBC;
                    using (ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes))
                    {
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                            {
                                cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                                // Writes the final padded block; without it the last block would
                                // be missing from memoryStream.
                                cryptoStream.FlushFinalBlock();
                                return Convert.ToBase64String(memoryStream.ToArray());
                            }
                        }
                    }
                }
            }
        }

        private static string Encrypt(string plainText, string passPhrase)
        {
            return Encrypt(plainText, passPhrase, "SALT_PLACEHOLDER", "SHA1", 2, "IV_PLACEHOLDER16", 256);
        }

        #endregion PRIVATE METHODS

        public static string GetEncryptedPassword(string username, string password)
        {
            // The username fills {0} in the template, so different users with the same password
            // get different keys and different output.
            string key = string.Format(UniversalKey, username);
            return Encrypt(password, key);
        }

    }
}
