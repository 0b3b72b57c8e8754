/*
 * Turns strings into Base64 Triple DES ciphertext and back, using ECB mode, PKCS7 padding and
 * UTF-8 text. The short overloads form the key by MD5-hashing the fixed prefix, optionally
 * followed by a caller's suffix, so text decrypts only with the same suffix and hashing choice
 * used to encrypt it.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace PRINETOR.Freight.Common
{
    public class Encryption
    {
        public const string securityKeyPrefix = "ABCDEFGFEDCBA";

        public static string Encrypt(string toEncrypt)
        {
            return Encrypt(toEncrypt, true, securityKeyPrefix);
        }

        public static string Encrypt(string toEncrypt,string keyappend)
        {
            return Encrypt(toEncrypt, true, securityKeyPrefix + keyappend);
        }

        public static string Encrypt(string toEncrypt, bool useHashing, string securityKey = securityKeyPrefix)
        {
            byte[] keyArray;
            byte[] toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);

            // MD5 gives a 16-byte digest, which is a valid two-key Triple DES key; without
            // hashing, the key string's UTF-8 bytes must number 16 or 24, or setting Key throws.
            if (useHashing)
            {
                var hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(securityKey));
                hashmd5.Clear();
            }
            else
                keyArray = Encoding.UTF8.GetBytes(securityKey);

            var tdes = new TripleDESCryptoServiceProvider
            {
                Key = keyArray,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };
           
            var cTransform = tdes.CreateEncryptor();
            // PKCS7 always adds 1 to 8 bytes, so 5 input bytes encrypt to 8 bytes and 8 input
            // bytes encrypt to 16.
            var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);

        }

        public static string Decrypt(string cipherString)
        {
            return Decrypt(cipherString, true, securityKeyPrefix);
        }

        public static string Decrypt(string cipherString, string keyappend)
        {
            return Decrypt(cipherString, true, securityKeyPrefix + keyappend);
        }

        public static string Decrypt(string cipherString, bool useHashing, string securityKey = securityKeyPrefix)
        {
            byte[] keyArray;
            // Invalid Base64 throws FormatException here, before any key is built.
            byte[] toEncryptArray = Convert.FromBase64String(cipherString);
            if (useHashing)
            {
                var hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(securityKey));
                hashmd5.Clear();
            }
            else
                keyArray = Encoding.UTF8.GetBytes(securityKey);

            var tdes = new TripleDESCryptoServiceProvider
            {
                Key = keyArray,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };
            var cTransform = tdes.CreateDecryptor();
            // A wrong key or altered ciphertext usually fails padding removal and throws
            // CryptographicException.
            var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            return Encoding.UTF8.GetString(resultArray);
        }
    }
}
