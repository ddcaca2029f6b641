/*
 * Encrypts and decrypts strings with TripleDES. Both methods build the key by MD5-hashing the
 * UTF-8 bytes of Generator.Key.KeyCrypto. Criptografar returns Base64 text and Descriptografar
 * expects that Base64 text back. A value only round-trips when both sides read the same key string
 * and use the same mode and padding.
 */
using System;
using System.Text;
using System.Security.Cryptography;


namespace Entity
{
    public class Crypto
    {
        /// <summary>
        /// Método para criptografar
        /// </summary>
        public static string Criptografar(string Message)
        {
            string key = Generator.Key.KeyCrypto;

            byte[] Results;
            System.Text.UTF8Encoding UTF8 = new System.Text.UTF8Encoding();

            MD5CryptoServiceProvider HashProvider = new MD5CryptoServiceProvider();
            // MD5 always yields 16 bytes, which TripleDES accepts as a two-part key.
            byte[] TDESKey = HashProvider.ComputeHash(UTF8.GetBytes(key));
            TripleDESCryptoServiceProvider TDESAlgorithm = new TripleDESCryptoServiceProvider();
            TDESAlgorithm.Key = TDESKey;
            TDESAlgorithm.Mode = CipherMode.ECB;
            TDESAlgorithm.Padding = PaddingMode.PKCS7;

            byte[] DataToEncrypt = UTF8.GetBytes(Message);
            try
            {
                ICryptoTransform Encryptor = TDESAlgorithm.CreateEncryptor();
                // TransformFinalBlock processes the whole message in one call. PKCS7 always adds 1
                // to 8 bytes, so a 5-byte message becomes one 8-byte block and an empty one still
                // produces 8 bytes.
                Results = Encryptor.TransformFinalBlock(DataToEncrypt, 0, DataToEncrypt.Length);
            }
            finally
            {
                // Clear the TripleDes and Hashprovider services of any sensitive information
                TDESAlgorithm.Clear();
                HashProvider.Clear();
            }
            // Return the encrypted data into unreadable string format
            return Convert.ToBase64String(Results);
        }


        /// <summary>
        /// Método para descriptografar
        /// </summary>
        public static string Descriptografar(string Message)
        {
            String key = Generator.Key.KeyCrypto;

            byte[] Results;
            System.Text.UTF8Encoding UTF8 = new System.Text.UTF8Encoding();

            MD5CryptoServiceProvider HashProvider = new MD5CryptoServiceProvider();
            byte[] TDESKey = HashProvider.ComputeHash(UTF8.GetBytes(key));
            TripleDESCryptoServiceProvider TDESAlgorithm = new TripleDESCryptoServiceProvider();
            
            TDESAlgorithm.Key = TDESKey;
            TDESAlgorithm.Mode = CipherMode.ECB;
            TDESAlgorithm.Padding = PaddingMode.PKCS7;

            // Throws FormatException when the input is not valid Base64.
            byte[] DataToDecrypt = Convert.FromBase64String(Message);
            try
            {
                ICryptoTransform Decryptor = TDESAlgorithm.CreateDecryptor();
                
                // A different key or altered data normally makes the padding check fail here with
                // a CryptographicException.
                Results = Decryptor.TransformFinalBlock(DataToDecrypt, 0, DataToDecrypt.Length);
            }
            finally
            {
                // Clear the TripleDes and Hashprovider services of any sensitive information
                TDESAlgorithm.Clear();
                HashProvider.Clear();
            }
            // Return the Clear decrypted TEXT
            return UTF8.GetString(Results);
        }
    }
}
