/*
 * Encrypts and decrypts whole byte arrays with AES in CBC mode with PKCS7 padding, building a new
 * cipher on each call from the same key string and fixed 16-byte IV, so Decrypt reverses Encrypt.
 */
using System.Text;
using System.Security.Cryptography;
public class AssetBundleAes
{
    public static byte[] Encrypt(byte[] bytes)
    {
        var symmetricKey = new RijndaelManaged();
        symmetricKey.Key = Encoding.UTF8.GetBytes("AES_KEY_PLACEHOLDER_0123456789AB");
        symmetricKey.Mode = CipherMode.CBC;
        symmetricKey.IV = new byte[16];
        symmetricKey.Padding = PaddingMode.PKCS7;
        // One TransformFinalBlock call pads and encrypts everything, so 20 input bytes give 32 and
        // exactly 16 give 32.
        return symmetricKey.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length);
    }

    public static byte[] Decrypt(byte[] bytes)
    {
        var symmetricKey = new RijndaelManaged();
        symmetricKey.Key = Encoding.UTF8.GetBytes("AES_KEY_PLACEHOLDER_0123456789AB");
        symmetricKey.Mode = CipherMode.CBC;
        symmetricKey.IV = new byte[16];
        symmetricKey.Padding = PaddingMode.PKCS7;
        return symmetricKey.CreateDecryptor().TransformFinalBlock(bytes, 0, bytes.Length);
    }
}
