/*
 * Static helpers that write and read text files as plain UTF-8 or as cipher bytes from
 * AssetBundleDes, turn bytes and strings into and out of encrypted Base64 text, encrypt or decrypt
 * whole files, hash files with MD5 and compare dotted version strings. The AES helpers all pass
 * aeskey.strIV, and the whole-file helpers pass deskey. These two static fields are the state
 * every encrypt and decrypt call shares, so reassigning one changes all later results. Writers
 * delete an existing file before writing, and ReadTextFile turns any failure into an empty string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class BundleSys
{
    /// <summary>
    /// Key pair that DesEnFile and both DesDeFile overloads hand to AssetBundleDes.Encrypt and
    /// Decrypt.
    /// </summary>
    public static AssetBundleDes.keyDes deskey = new AssetBundleDes.keyDes("DESKEY00", "DESIV000");
    public static AssetBundleDes.keyDes aeskey = new AssetBundleDes.keyDes("AES_KEY_PH_", "AES_IV_PLACEHLD0");
    /// <summary>
    /// isDes selects the AESEncrypt path and writes raw cipher bytes rather than text; ReadTextFile
    /// reads such a file back with the same flag set.
    /// </summary>
    public static void WriteTextFile(string path, string text, bool isDes = false)
    {
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        if (isDes)
        {
            File.WriteAllBytes(path, AssetBundleDes.AESEncrypt(Encoding.UTF8.GetBytes(text), aeskey.strIV));
        }
        else
        {
            File.WriteAllText(path, text);
        }
    }
    public static string ReadTextFile(string path, bool isDes = false)
    {
        string text;
        try
        {
            if (isDes)
            {
                text = Encoding.UTF8.GetString(AssetBundleDes.AESDecrypt(File.ReadAllBytes(path), aeskey.strIV));
            }
            else
            {
                text = File.ReadAllText(path, Encoding.UTF8);
            }
        }
        catch
        {
            // A missing file, an I/O error and a failed decryption all end here, so callers cannot
            // tell a failure from an empty file.
            text = "";
        }
        return text;
    }


    //加密解密
    public static string DataEnDes(byte[] data, bool enDes = true)
    {
        if (data == null)
        {
            return "";
        }
        string text = "";
        // The two directions use different formats: encrypting returns Base64, but decrypting
        // takes raw cipher bytes and returns UTF-8 text, so Base64 output must go through
        // Convert.FromBase64String before it is passed back in.
        if (enDes)
        {
            // 密文是任意字节，按 Base64 写成文本才解得回
            text = Convert.ToBase64String(AssetBundleDes.AESEncrypt(data, aeskey.strIV));
        }
        else
        {
            text = Encoding.UTF8.GetString(AssetBundleDes.AESDecrypt(data, aeskey.strIV));
        }
        return text;
    }
    public static string TextEnDes(string cont, bool enDes = true)
    {
        // Input rejected by IsValid returns an empty string in both directions.
        if (!cont.IsValid())
        {
            return "";
        }
        byte[] bytes = null;

        if (enDes)
        {
            bytes = AssetBundleDes.AESEncrypt(Encoding.UTF8.GetBytes(cont), aeskey.strIV);
        }
        else
        {
            // The decrypt direction expects the Base64 text the encrypt direction produces;
            // malformed Base64 makes FromBase64String throw FormatException, which is not caught
            // here.
            bytes = AssetBundleDes.AESDecrypt(Convert.FromBase64String(cont), aeskey.strIV);
        }

        // 密文以 Base64 文本给出，解密时读回同样的文本
        string c = enDes ? Convert.ToBase64String(bytes) : Encoding.UTF8.GetString(bytes);
        bytes = null;
        return c;
    }

    /// <summary>
    /// Encrypts in place: all bytes are read, the file is deleted and the deskey cipher bytes are
    /// written under the same path. Calling it twice encrypts the file twice.
    /// </summary>
    public static void DesEnFile(string path)
    {
        if (!File.Exists(path))
        {
            return;
        }
        byte[] data = File.ReadAllBytes(path);
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        File.WriteAllBytes(path, AssetBundleDes.Encrypt(data, deskey));
        data = null;
    }
    /// <summary>
    /// A missing file returns null instead of throwing.
    /// </summary>
    public static byte[] DesDeFile(string path)
    {
        if (!File.Exists(path))
        {
            return null;
        }
        return AssetBundleDes.Decrypt(File.ReadAllBytes(path), deskey);
    }
    public static byte[] DesDeFile(byte[] data)
    {
        if (data == null)
        {
            return null;
        }
        return AssetBundleDes.Decrypt(data, deskey);
    }

    /// <summary>
    /// FileMode.Open makes a missing file fail, and any failure is rethrown as a plain Exception
    /// carrying the original message. The result has 32 uppercase hex characters, two for each of
    /// the 16 digest bytes.
    /// </summary>
    public static string GetMD5HashFromFile(string fileName)
    {
        string result;
        try
        {
            FileStream fileStream = new FileStream(fileName, FileMode.Open);
            byte[] array = new MD5CryptoServiceProvider().ComputeHash(fileStream);
            fileStream.Close();
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < array.Length; i++)
            {
                stringBuilder.Append(array[i].ToString("X2"));
            }
            fileStream = null;
            result = stringBuilder.ToString();
        }
        catch (Exception ex)
        {
            throw new Exception("GetMD5HashFromFile() fail,error:" + ex.Message);
        }
        return result;
    }

    /// <summary>
    /// Returns true when v0 is greater than or equal to v1. Segments split on '.' are converted
    /// with ToFloatSafe and compared left to right, and the first difference decides. A missing
    /// segment counts as 0, so "1.0" equals "1", while "1.2" against "1.10" gives false because 2
    /// &lt; 10. A valid v0 with an invalid v1 counts as newer.
    /// </summary>
    public static bool CompareVersion(string v0, string v1, int pos = -1)
    {
        //比较资源的大版本号前n位
        bool valid = v0.IsValid();
        bool valid2 = v1.IsValid();
        if (!valid && !valid2)
        {
            return true;
        }
        if (valid && !valid2)
        {
            return true;
        }
        if (!valid && valid2)
        {
            return false;
        }

        string[] array = v0.Split(new char[]
        {
            '.'
        }, StringSplitOptions.RemoveEmptyEntries);
        string[] array2 = v1.Split(new char[]
        {
            '.'
        }, StringSplitOptions.RemoveEmptyEntries);
        // The loop runs over the longer segment list so that extra trailing segments are still
        // compared.
        string[] array3 = (array.Length > array2.Length) ? array : array2;
        for (int i = 0; i < array3.Length; i++)
        {
            float num = 0f;
            float num2 = 0f;
            if (array.Length > i)
            {
                num = array[i].ToFloatSafe();
            }
            if (array2.Length > i)
            {
                num2 = array2[i].ToFloatSafe();
            }
            // With pos of 0 or more, only segments 0 through pos are compared. For example, pos 1
            // makes "1.2.5" against "1.2.9" return true.
            if (pos > -1)
            {
                if (i <= pos)
                {
                    // 前面的位已分出大小就不再比后面的位（2.0 不小于 1.5）
                    if (num != num2)
                    {
                        return num > num2;
                    }
                    continue;
                }
                break;
            }
            if (num != num2)
            {
                return num > num2;
            }
        }
        return true;
    }
}
