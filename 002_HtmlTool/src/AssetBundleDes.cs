/*
 * Provides DES encryption and decryption with a caller-chosen key/IV pair, defaulting to the entry
 * registered in keyDic, plus AES helpers whose key string the caller supplies. Encryption writes
 * through a CryptoStream into a MemoryStream, as does DES decryption, while AESDecrypt reads
 * plaintext out of a CryptoStream over the ciphertext. Key and IV strings are UTF-8 encoded on
 * every call.
 */
using System.Security.Cryptography;
using System.IO;
using System.Collections.Generic;

/**
* DES加密
* */
public class AssetBundleDes
{
    /// <summary>
    /// Holds key and IV as strings; nothing checks them until use, where DES requires each to
    /// encode to exactly 8 bytes.
    /// </summary>
    public class keyDes
    {
        private string strKeyv = null;
        public string strKey
        {
            get { return this.strKeyv; }
            set { this.strKeyv = value; }
        }

        private string strIVv = null;
        public string strIV
        {
            get { return this.strIVv; }
            set { this.strIVv = value; }
        }

        public keyDes()
        {
        }

        public keyDes(string aKey, string IVv)
        {
            strKey = aKey;
            strIV = IVv;
        }
    }

    /// <summary>
    /// Shared static table; Encrypt and Decrypt fall back on the "jhmodel" entry, so removing it
    /// makes the default calls throw KeyNotFoundException.
    /// </summary>
    public static Dictionary<string, keyDes> keyDic = new Dictionary<string, keyDes>()
    {
        {"jhmodel", new keyDes("DESKEY00", "DESIV000") }
    };

    public static byte[] Encrypt(byte[] bytes, keyDes _keyDes = null)
    {
        // Null returns null; an empty array still yields one 8-byte padding block.
        if (bytes == null) return null;
        if (_keyDes == null) _keyDes = keyDic["jhmodel"];

        MemoryStream MStream = new MemoryStream();
        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        CryptoStream CStream = new CryptoStream(MStream, 
            DES.CreateEncryptor(System.Text.Encoding.UTF8.GetBytes(_keyDes.strKey),
                System.Text.Encoding.UTF8.GetBytes(_keyDes.strIV)), CryptoStreamMode.Write);
        CStream.Write(bytes, 0, bytes.Length);
        // FlushFinalBlock writes the final padded block before ToArray reads the buffer; without
        // it, 10 input bytes would give 8 instead of 16.
        CStream.FlushFinalBlock();
        return MStream.ToArray();
    }

    public static byte[] Decrypt(byte[] bytes, keyDes _keyDes = null)
    {
        if (bytes == null) return null;
        if (_keyDes == null) _keyDes = keyDic["jhmodel"];

        MemoryStream MStream = new MemoryStream();
        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        CryptoStream CStream = new CryptoStream(MStream,
            DES.CreateDecryptor(System.Text.Encoding.UTF8.GetBytes(_keyDes.strKey), 
                System.Text.Encoding.UTF8.GetBytes(_keyDes.strIV)), CryptoStreamMode.Write);
        CStream.Write(bytes, 0, bytes.Length);
        // Here FlushFinalBlock checks and strips the padding, throwing if the ciphertext length is
        // not a multiple of 8 or the padding is invalid.
        CStream.FlushFinalBlock();
        return MStream.ToArray();
    }
    
    /// <summary>
    /// Used as the IV by both AES helpers, so output from one decrypts with the other.
    /// </summary>
    private static byte[] _key1 = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
    public static byte[] AESEncrypt(byte[] data, string strKey)
    {
        // Rijndael.Create defaults to CBC, PKCS7 and a 16-byte block; the key string must encode
        // to 16, 24 or 32 bytes.
        SymmetricAlgorithm algorithm = Rijndael.Create();
        algorithm.Key = System.Text.Encoding.UTF8.GetBytes(strKey);
        algorithm.IV = _key1;
        MemoryStream stream = new MemoryStream();
        CryptoStream stream2 = new CryptoStream(stream, algorithm.CreateEncryptor(), CryptoStreamMode.Write);
        stream2.Write(data, 0, data.Length);
        stream2.FlushFinalBlock();
        byte[] buffer = stream.ToArray();
        stream2.Close();
        stream.Close();
        return buffer;
    }

    public static byte[] AESDecrypt(byte[] data, string strKey)
    {
        SymmetricAlgorithm algorithm = Rijndael.Create();
        algorithm.Key = System.Text.Encoding.UTF8.GetBytes(strKey);
        algorithm.IV = _key1;
        // Plaintext is never longer than ciphertext, so this size suffices; ReadAtLeast with false
        // stops at end of stream, e.g. 32 ciphertext bytes of a 20-byte message read 20.
        byte[] buffer = new byte[data.Length];
        MemoryStream stream = new MemoryStream(data);
        CryptoStream stream2 = new CryptoStream(stream, algorithm.CreateDecryptor(), CryptoStreamMode.Read);
        // 去掉填充后的长度比密文短，只返回读到的部分
        System.Array.Resize(ref buffer, stream2.ReadAtLeast(buffer, buffer.Length, false));
        stream2.Close();
        stream.Close();
        return buffer;
    }
}
