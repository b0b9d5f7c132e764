/*
 * Decrypts DecryptString, a Base64 DES ciphertext, and returns the plaintext as UTF-8 text. The
 * first eight characters of EncryptDecryptKey, encoded as UTF-8, serve as both key and IV. Both
 * properties must be set before DecryptDES is called.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Logistics.Utility
{
    /// <summary>
    /// DES 解密：密钥与初始向量都取 EncryptDecryptKey 的前8个字节，密文为 Base64。
    /// </summary>
    public class EncryptionHelper
    {
        private string _EncryptDecryptKey;
        public string EncryptDecryptKey
        {
            get { return _EncryptDecryptKey; }
            set { _EncryptDecryptKey = value; }
        }

        private string _DecryptString;
        public string DecryptString
        {
            get { return _DecryptString; }
            set { _DecryptString = value; }
        }

        public string DecryptDES()
        {
            // A key shorter than eight characters makes Substring throw; a non-ASCII character
            // yields more than eight bytes, which DES rejects as a key.
            byte[] key = Encoding.UTF8.GetBytes(_EncryptDecryptKey.Substring(0, 8));
            byte[] input = Convert.FromBase64String(_DecryptString);
            // Default DES settings apply: CBC mode with PKCS7 padding.
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (MemoryStream ms = new MemoryStream())
            {
                // Disposing the CryptoStream flushes the final block and strips the padding; a
                // wrong key or corrupt input throws CryptographicException at that point.
                using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(key, key), CryptoStreamMode.Write))
                {
                    cs.Write(input, 0, input.Length);
                }
                // ToArray still works after the CryptoStream has closed ms.
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }
    }
}
