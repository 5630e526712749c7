/*
 * Provides static helpers for hashing, reversible string encoding and device or Game Center hooks.
 * encodeString turns text into UTF-8, encrypts it with Triple DES keyed by MakeMD5 of the psw
 * field, then Base64-encodes it. decodeString reverses those steps, so both sides must see the
 * same psw. GetMD5 returns an MD5 digest as Base64 text. The device checks return fixed values and
 * the Game Center methods do nothing.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public class NativeUtil {

  /// <summary>
  /// Shared by encodeString and decodeString; changing it leaves strings encoded earlier
  /// undecodable.
  /// </summary>
  private static string psw = "ENCRYPTION_KEY_PLACEHOLDER";

	public static bool CanShowCoinAnim(){
		string devicename = SystemInfo.deviceModel.ToLower ();
		return true;
	}

  public static string GetMD5(string original)
  {
    // First Calc Cotent`s MD5
    MD5CryptoServiceProvider MD5CSP = new MD5CryptoServiceProvider();
    // encoding
    byte[] ContentMD5 = MD5CSP.ComputeHash(Encoding.UTF8.GetBytes(original));

    MD5CSP = null;

    return Convert.ToBase64String(ContentMD5);
  }

  public static string GetMD5(byte[] original)
  {
    // First Calc Cotent`s MD5
    MD5CryptoServiceProvider MD5CSP = new MD5CryptoServiceProvider();
    // encoding
    byte[] ContentMD5 = MD5CSP.ComputeHash(original);

    MD5CSP = null;

    return Convert.ToBase64String(ContentMD5);
  }

  // md5 mehtod
  public static byte[] MakeMD5(byte[] original)
  {
    MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();

    byte[] tmpBytes = hashmd5.ComputeHash(original);
    hashmd5 = null;

    // MD5 yields 16 bytes, whose Base64 form is 24 characters ending in "==", so the returned 24
    // bytes fit a 192-bit Triple DES key.
    return Encoding.UTF8.GetBytes(Convert.ToBase64String(tmpBytes));
  }

  /// <summary>
  /// Encrypt method
  /// </summary>
  /// <param name="original">original data as plain text</param>
  /// <param name="key">key</param>
  /// <returns>return encrypted data</returns>
  private static byte[] Encrypt(byte[] original, byte[] key)
  {
    TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
    des.Key = MakeMD5(key);
    des.Mode = CipherMode.ECB;
    // The default padding lets any length through: 5 input bytes encrypt to 8, and 8 encrypt to
    // 16.
    return des.CreateEncryptor().TransformFinalBlock(original, 0, original.Length);
  }

  /// <summary>
  /// Decryption
  /// </summary>
  /// <param name="encrypted">data encrypted</param>
  /// <param name="key">key</param>
  /// <returns>return original plain data</returns>
  private static byte[] Decrypt(byte[] encrypted, byte[] key)
  {
    TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
    des.Key = MakeMD5(key);
    des.Mode = CipherMode.ECB;
    return des.CreateDecryptor().TransformFinalBlock(encrypted, 0, encrypted.Length);
  }

  // provide string encode/decode method
  public static string encodeString(string original)
  { 
    // UTF-8
    string encryptKey = NativeUtil.psw;
    byte[] buff = Encoding.UTF8.GetBytes(original);
    byte[] kb = Encoding.UTF8.GetBytes(encryptKey);
    return Convert.ToBase64String(Encrypt(buff, kb));
  }

  // decode
  public static string decodeString(string encrypted)
  {
    string encryptKey = NativeUtil.psw;
    // Malformed Base64 throws here, and a different key or broken padding throws inside Decrypt.
    byte[] buff = Convert.FromBase64String(encrypted);
    byte[] kb = Encoding.UTF8.GetBytes(encryptKey);
    return Encoding.UTF8.GetString(Decrypt(buff, kb));
  }

  #region gameCenter
  public static void iosGameCenterInit()
  {
  }

  public static void iosGameCenterReportScore(string igcrk, int score, uiTools.Callback callback = null)
  {
  }

  public static void iosGameCenterReportProgress(string igcrk, double progress, uiTools.Callback callback = null)
  {
  }

  public static void iosGameCenterShowRank()
  {
  }

  public static void iosGameCenterShowArchive()
  {
  }
  #endregion

  //判断是否是iphone X
  public static bool IsIphoneX(){
    // Every device is treated as not an iPhone X.
    return false;
  }
}
