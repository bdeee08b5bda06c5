/*
 * Appends the UTF-8 bytes of a fixed string to the data on Encrypt and cuts that many bytes off
 * the end on Decrypt, leaving the payload unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class AssetBundleSes
{
    public static byte[] Encrypt(byte[] bytes)
    {
        List<byte> list = bytes.ToList();
        list.AddRange(Encoding.UTF8.GetBytes("AES_KEY_PLACEHOLDER_0123456789AB").ToList());
        return list.ToArray();
    }

    public static byte[] Decrypt(byte[] bytes)
    {
        List<byte> list = bytes.ToList();
        int num = Encoding.UTF8.GetBytes("AES_KEY_PLACEHOLDER_0123456789AB").ToList().Count;
        // Throws if input is shorter than the suffix; trailing bytes are removed without checking
        // they match.
        list.RemoveRange(list.Count - num, num);
        return list.ToArray();
    }
}
