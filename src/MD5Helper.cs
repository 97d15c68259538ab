/*
 * Hashes a string's UTF-8 bytes with MD5 and returns the digest as lowercase hex text, converting
 * one byte at a time.
 */
using UnityEngine;
using System.Security.Cryptography;

public class MD5Helper
{
    public static string GetMD5String(string source)
    {
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] fromData = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(source));
        string target = string.Empty;
        for (int i = 0; i < fromData.Length; i++)
        {
            target += fromData[i].ToString("x");
        }
        return target;
    }
}
