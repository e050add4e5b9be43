/*
 * Encrypts and decrypts strings with TripleDES in ECB mode with PKCS7 padding, producing and
 * consuming Base64 text. The key is a fixed string in the code. When useHasing is true it is
 * hashed with MD5 to 16 bytes. The instance methods always pass true, so values written with
 * TripleDESEncrypt must be read with TripleDESDecrypt or with the static calls using true. Decrypt
 * returns null when the cipher step fails.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace SoldeVik.GPOAdmin.Common
{
    public class Encryption
    { 
        public string TripleDESEncrypt(string valToEncrypt)
        {
            return Encrypt(valToEncrypt, true);
        }

        public string TripleDESDecrypt(string valToDecrypt)
        {
            return Decrypt(valToDecrypt, true);
        }

        /// <summary>
        /// The input is encoded as UTF-8 first, so a null value throws instead of returning null.
        /// </summary>
        public static String Encrypt(String valToEncrypt, bool useHasing)
        {
            byte[] keyArray;
            byte[] encryptText = UTF8Encoding.UTF8.GetBytes(valToEncrypt);
            string ENCRYPTIONKEY = "ENCRYPTION_KEY_PLACEHOLDER";
            if (useHasing)
            {
                MD5CryptoServiceProvider HashCryptoService;

                HashCryptoService = new MD5CryptoServiceProvider();
                keyArray = HashCryptoService.ComputeHash(UTF8Encoding.UTF8.GetBytes(ENCRYPTIONKEY));               
                HashCryptoService.Clear();
            }
            else
            {
                // Without hashing, the raw UTF-8 bytes of the key string become the key, so their
                // length must be one TripleDES accepts or setting Key throws.
                keyArray = UTF8Encoding.UTF8.GetBytes(ENCRYPTIONKEY);
            }

            TripleDESCryptoServiceProvider CryptoService = new TripleDESCryptoServiceProvider();

            CryptoService.Key = keyArray;
            CryptoService.Mode = CipherMode.ECB;
            CryptoService.Padding = PaddingMode.PKCS7;

            ICryptoTransform Transform = CryptoService.CreateEncryptor();
            byte[] ArrResult = Transform.TransformFinalBlock(encryptText, 0, encryptText.Length);

            CryptoService.Clear();
            
            //returnthe encrypted data
            return Convert.ToBase64String(ArrResult, 0, ArrResult.Length);
        }

        public static String Decrypt(String valToDecrypt, bool useHasing)
        {
            byte[] keyArray;
            // Base64 decoding runs before the try block, so null or malformed Base64 throws to the
            // caller instead of returning null.
            byte[] decryptText = Convert.FromBase64String(valToDecrypt);
            string ENCRYPTIONKEY = "ENCRYPTION_KEY_PLACEHOLDER";
            try
            {

                if (useHasing)
                {
                    MD5CryptoServiceProvider HashCryptoService;
                    HashCryptoService = new MD5CryptoServiceProvider();
                    keyArray = HashCryptoService.ComputeHash(UTF8Encoding.UTF8.GetBytes(ENCRYPTIONKEY));   
                    HashCryptoService.Clear();
                }
                else
                {
                    keyArray = UTF8Encoding.UTF8.GetBytes(ENCRYPTIONKEY);
                }

                TripleDESCryptoServiceProvider CryptoService = new TripleDESCryptoServiceProvider();

                CryptoService.Key = keyArray;
                CryptoService.Mode = CipherMode.ECB;
                CryptoService.Padding = PaddingMode.PKCS7;

                ICryptoTransform Transform = CryptoService.CreateDecryptor();
                // A wrong key, corrupt data or bad padding makes TransformFinalBlock throw, and
                // that case ends in the null result below.
                try
                    {
                        byte[] ArrResult = Transform.TransformFinalBlock(decryptText, 0, decryptText.Length);

                        CryptoService.Clear();
                        
                        //returnthe Decrypted data
                        return UTF8Encoding.UTF8.GetString(ArrResult, 0, ArrResult.Length);
                    }
                catch (Exception ex)
                { }

                

            }
            catch (Exception ex)
            {
            }
            finally
            { 
                keyArray = null;
                ENCRYPTIONKEY = null;
                decryptText = null;
            }
            return null;
        }
    }
}
