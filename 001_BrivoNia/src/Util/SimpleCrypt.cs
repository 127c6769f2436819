/*
 * Provides symmetric encryption helpers built on Rijndael and CryptoStream. The byte-array
 * overloads take the key and IV directly. The string overloads derive a 32-byte key and a 16-byte
 * IV from the password with PasswordDeriveBytes. They encode text as UTF-16 (Encoding.Unicode) and
 * carry the ciphertext as Base64. Decrypt(string) reverses Encrypt(string) only when it is given
 * the same password.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace BrivoNia.Util
{
    class SimpleCrypt {

        /// <summary>
        /// Both string overloads use the same salt, which is what lets Decrypt derive exactly the
        /// key and IV that Encrypt used.
        /// </summary>
        private static readonly byte[] constSalt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");
        
        public static byte[] Encrypt (byte[] clearData, byte[] key, byte[] iv) {
            // Create a MemoryStream to store output data
            MemoryStream ms = new MemoryStream();
            
            // Create and open CryptoStream
            Rijndael alg = Rijndael.Create();
            // The key must be a valid Rijndael key size (16, 24 or 32 bytes) and the IV must match
            // the 16-byte block size, otherwise the setters throw CryptographicException.
            alg.Key = key;
            alg.IV = iv;
            CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
               
            // Write data to be encrypted
            cs.Write(clearData, 0, clearData.Length);
            // Closing flushes the final padded block into ms, so ms must not be read before this.
            // With the default CBC mode and PKCS7 padding, 10 characters become 20 bytes and then
            // 32 bytes of ciphertext.
            cs.Close();
            
            // Return data in array form
            return ms.ToArray();
        }

        public static string Encrypt(string clearText, string password) {
            if (clearText != null) {
                byte[] clearBytes = Encoding.Unicode.GetBytes(clearText);
                PasswordDeriveBytes PDB = new PasswordDeriveBytes(password, constSalt);
                // Both GetBytes calls continue one derivation stream, so order matters: the first
                // 32 bytes become the key and the next 16 the IV.
                byte[] encryptedData = Encrypt(clearBytes, PDB.GetBytes(32), PDB.GetBytes(16));
                return Convert.ToBase64String(encryptedData);
            }
            // Null text gives null back, without using the password.
            return null;
        }

        public static byte[] Decrypt(byte[] cipherData, byte[] key, byte[] iv) {
            // Create a MemoryStream to store output data
            MemoryStream ms = new MemoryStream();
            
            // Create and open CryptoStream
            Rijndael alg = Rijndael.Create();
            alg.Key = key;
            alg.IV = iv;
            CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);

            // Write encrypted data to the MemoryStream
            cs.Write(cipherData, 0, cipherData.Length);
            // Closing here finishes decryption and strips the padding. A wrong key or IV usually
            // surfaces as a CryptographicException at this point.
            cs.Close();

            // Return data in array form
            return ms.ToArray();
        }

        public static string Decrypt(string cipherText, string password) {
            if (cipherText != null) {
                // Input that is not valid Base64 throws FormatException before any decryption is
                // attempted.
                byte[] cipherBytes = Convert.FromBase64String(cipherText);
                PasswordDeriveBytes PDB = new PasswordDeriveBytes(password, constSalt);
                byte[] decryptedData = Decrypt(cipherBytes, PDB.GetBytes(32), PDB.GetBytes(16));
                return Encoding.Unicode.GetString(decryptedData);
            }
            return null;            
        }

    }
}
