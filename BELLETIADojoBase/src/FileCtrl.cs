/*
 * Encrypts a stream into a file with AES and decrypts such a file back into memory, and also
 * removes folders. The random IV is stored as the file's first bytes, so DeCryptoFile can rebuild
 * the decryptor from it and the shared key.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BELLETIA.Dojo.Base
{
    /// <summary>
    /// 檔案操作: encrypted files (AES, the IV ahead of the data) and folders.
    /// </summary>
    public class FileCtrl
    {
        /// <summary>
        /// A SHA-256 hash is 32 bytes, so the key is the same 256-bit value on every run.
        /// </summary>
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("BELLETIA.Dojo.FileCtrl"));

        /// <summary>
        /// 加密寫檔
        /// </summary>
        public static void EnCryptoFile(string path, Stream stream)
        {
            using (Aes aes = Aes.Create())
            using (FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                aes.Key = Key;
                // The IV is written unencrypted ahead of the ciphertext, and DeCryptoFile reads
                // back the same count of bytes.
                file.Write(aes.IV, 0, aes.IV.Length);
                // The CryptoStream is disposed before the file, which writes the final padded
                // block into it.
                using (CryptoStream crypto = new CryptoStream(file, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    stream.CopyTo(crypto);
                }
            }
        }

        /// <summary>
        /// 解密讀檔
        /// </summary>
        public static Stream DeCryptoFile(string path)
        {
            using (Aes aes = Aes.Create())
            using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                byte[] iv = new byte[aes.IV.Length];
                file.Read(iv, 0, iv.Length);
                MemoryStream result = new MemoryStream();
                using (CryptoStream crypto = new CryptoStream(file, aes.CreateDecryptor(Key, iv), CryptoStreamMode.Read))
                {
                    crypto.CopyTo(result);
                }
                // Rewound so the caller reads from the start; the caller owns and disposes the
                // returned stream.
                result.Position = 0;
                return result;
            }
        }

        /// <summary>
        /// 刪除資料夾及其內容
        /// </summary>
        public void DirectoryDelete(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }
    }
}
