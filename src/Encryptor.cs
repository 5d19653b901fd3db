/*
 * Encrypts bytes with the RSA public key from a certificate file and decrypts them with the
 * private key from a password-protected PFX file. It works chunk by chunk because one RSA
 * operation accepts only a bounded input. Encrypt cuts plaintext into 244-byte chunks and
 * concatenates the resulting blocks. Decrypt cuts its input into 256-byte chunks, so the two sides
 * line up only while every ciphertext block is 256 bytes long. The string overloads wrap these
 * byte methods with StrUtil conversions.
 */
#region Using

using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

#endregion

namespace IxroTra {
    public static class Encryptor {
        /**
         * 生产环境的公钥
         */
        public static String Encrypt(String msg, String certFile) {
            // The ciphertext bytes from the byte[] overload are turned into text by
            // StrUtil.byteToHexStr, while the decrypt overloads parse their input with
            // StrUtil.strToToHexByte.
            byte[] data = StrUtil.StrToBytes(msg);
            return StrUtil.byteToHexStr(Encrypt(data, certFile));
        }

        /**
         * 生产环境的密文转明文
         */
        public static String DecryptToString(String msg, String keyFile, String passwd) {
            byte[] data = StrUtil.strToToHexByte(msg);
            byte[] org = Decrypt(data, keyFile, passwd);
            // This differs from DecryptToBytes only in passing the plaintext bytes through
            // StrUtil.BytesToStr.
            return StrUtil.BytesToStr(org);
        }

        /**
         * 生产环境的密文转明文
         */
        public static byte[] DecryptToBytes(String msg, String keyFile, String passwd) {
            byte[] data = StrUtil.strToToHexByte(msg);
            return Decrypt(data, keyFile, passwd);
        }

        /// <summary>
        /// 公钥加密
        /// </summary>
        static int MAX_ENCRYPT_BLOCK = 244;
        /// <summary>
        /// 私钥解密
        /// </summary>
        static int MAX_DECRYPT_BLOCK = 256;
        /// <summary>
        /// using RSACryptoServiceProvider()’.
        /// 读自.cer文件，公钥加密
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="certFile"></param>
        /// <returns></returns>
        public static byte[] Encrypt(byte[] msg, String certFile) {
            if (msg == null)
                throw new ArgumentNullException("msg");
            if (certFile == null)
                throw new ArgumentNullException("certFile");
            X509Certificate2 cert = new X509Certificate2(certFile);
            // The cast throws InvalidCastException when the certificate's key is not exposed as an
            // RSACryptoServiceProvider.
            RSACryptoServiceProvider rsa = (RSACryptoServiceProvider) cert.PublicKey.Key;
            using (MemoryStream buffer = new MemoryStream(msg)) {
                byte[] temp = new byte[MAX_ENCRYPT_BLOCK];
                using (MemoryStream output = new MemoryStream()) {
                    while (true) {
                        temp = new byte[MAX_ENCRYPT_BLOCK];
                        // Each pass takes at most 244 bytes, so a 500-byte message is read as 244,
                        // 244 and 12, and each chunk is encrypted on its own. An empty message
                        // ends the loop at once and yields an empty array.
                        int contentLen = buffer.Read(temp, 0, Encryptor.MAX_ENCRYPT_BLOCK);
                        if (contentLen <= 0)
                            break;
                        byte[] tmp = new byte[contentLen];
                        Array.Copy(temp, tmp, contentLen);
                        // Passing false selects PKCS#1 v1.5 padding rather than OAEP, and Decrypt
                        // passes the same flag.
                        byte[] encrypt = rsa.Encrypt(tmp, false);
                        output.Write(encrypt, 0, encrypt.Length);
                    }
                    return output.ToArray();
                }
            }
        }

        /// <summary>
        /// using RSACryptoServiceProvider ()’. 读自.pfx文件，私钥解密
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="pfxFile"></param>
        /// <param name="pfxPwd"></param>
        /// <returns></returns>
        public static byte[] Decrypt(byte[] msg, String pfxFile, String pfxPwd)
        {
            if (msg == null)
                throw new ArgumentNullException("msg");
            // Unlike Encrypt, which returns an empty array for empty input, this rejects it.
            if (msg.Length == 0)
                throw new ArgumentOutOfRangeException("msg");
            // MachineKeySet keeps the imported key in the machine key store rather than the user
            // profile, and Exportable marks the private key as exportable.
            X509Certificate2 cert = new X509Certificate2(pfxFile, pfxPwd,X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable);
            RSACryptoServiceProvider rsa = (RSACryptoServiceProvider) cert.PrivateKey;
            using (
                MemoryStream buffer = new MemoryStream(msg)) {
                byte[] temp = new byte[MAX_DECRYPT_BLOCK];
                using (MemoryStream output = new MemoryStream()) {
                    while (true) {
                        temp= new byte[MAX_DECRYPT_BLOCK];
                        // Chunks must match ciphertext block boundaries. A 2048-bit key gives
                        // 256-byte blocks, so the 768 bytes from the 500-byte example split into
                        // three chunks, and a shorter trailing chunk is still handed to
                        // rsa.Decrypt.
                        int contentLen = buffer.Read(temp, 0, Encryptor.MAX_DECRYPT_BLOCK);
                        if (contentLen <= 0)
                            break;
                        byte[] tmp = new byte[contentLen];
                        Array.Copy(temp, tmp, contentLen);
                        byte[] decrypt = rsa.Decrypt(tmp, false);
                        output.Write(decrypt, 0, decrypt.Length);
                    }
                        //调用RSACryptoServiceProvider的方法实现解密Decrypt
                        return output.ToArray();
                }
            }
        }

    }
}
