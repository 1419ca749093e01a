using System.Security.Cryptography;
using System.IO;
using System.Text;
using System;

/// <summary>
/// DES Helper
/// </summary>
public class DES
{
    /// <summary>
    /// All Encrypt and Decrypt overloads take cipher mode and padding from this one shared
    /// provider, but use the key and IV passed to them.
    /// </summary>
    static DESCryptoServiceProvider _des = new DESCryptoServiceProvider();
    static byte[] _IV;
    
    /// <summary>
    /// Init DES Helper
    /// </summary>
    static DES()
    {
        // Placeholder key material; supply the real values from configuration.
        _des.Key = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
        _IV = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
    }

    /// <summary>
    /// Set/Get Key String
    /// </summary>
    public static string PrivateKeyString
    {
        get
        {
            return Encoding.Default.GetString(_des.Key);
        }
        set
        {
            // DES accepts only a 64-bit block, so the key string must encode to 8 bytes; any other
            // length throws here, before the key is changed.
            _des.BlockSize = Encoding.Default.GetByteCount(value) * 8;
            _des.Key = Encoding.Default.GetBytes(value);
        }
    }

    /// <summary>
    /// Set/Get Key
    /// </summary>
    public static byte[] PrivateKey
    {
        get
        {
            return _des.Key;
        }
        set
        {
            // An 8-byte key gives 8 * 8 = 64 bits; any other length throws here and leaves the
            // current key unchanged.
            _des.BlockSize = value.Length * 8;
            _des.Key = value;
        }
    }

    /// <summary>
    /// Set/Get IV
    /// </summary>
    public static byte[] IV
    {
        get
        {
            return _IV;
        }
        set
        {
            // Stores the caller's array as given; it must hold 8 bytes when an encrypt or decrypt
            // call runs.
            _IV = value;
        }
    }
    /// <summary>
    /// Encrypt to string
    /// </summary>
    /// <param name="src">String to be encrypted</param>
    public static string EncryptString(string src)
    {
        // Base64 makes the cipher bytes safe to carry as text.
        return Convert.ToBase64String( Encrypt(_des.Key, _IV, src) );
    }
    /// <summary>
    /// Encrypt to DES
    /// </summary>
    /// <param name="src">String to be encrypted</param>
    public static byte[] Encrypt(string src)
    {
        return Encrypt(_des.Key, _IV, src);
    }
    /// <summary>
    /// Encrypt to DES
    /// </summary>
    /// <param name="src">String to be encrypted</param>
    public static byte[] Encrypt(byte[] src)
    {
        // Byte input is decoded as text with Encoding.Default, and the writer below re-encodes
        // that text before encrypting.
        return Encrypt(_des.Key, _IV, Encoding.Default.GetString(src));
    }

    /// <summary>
    /// Encrypt to DES
    /// </summary>
    /// <param name="key">Encryption key</param>
    /// <param name="src">String to be encrypted</param>
    public static byte[] Encrypt(string key, string src)
    {
        return Encrypt(Encoding.Default.GetBytes(key), _IV, src);
    }

    /// <summary>
    /// Encrypt to DES
    /// </summary>
    /// <param name="key">Encryption key</param>
    /// <param name="src">String to be encrypted</param>
    public static byte[] Encrypt(string key, byte[] src)
    {
        return Encrypt(Encoding.Default.GetBytes(key), _IV, Encoding.Default.GetString(src));
    }

    /// <summary>
    /// Encrypt to DES
    /// </summary>
    /// <param name="key">Encryption key</param>
    /// <param name="src">String to be encrypted</param>
    public static byte[] Encrypt(byte[] key, string src)
    {
        return Encrypt(key, _IV, src);
    }

    /// <summary>
    /// Encrypt to DES
    /// </summary>
    /// <param name="key">Encryption key</param>
    /// <param name="src">String to be encrypted</param>
    public static byte[] Encrypt(byte[] key, byte[] src)
    {
        return Encrypt(key, _IV, Encoding.Default.GetString(src));
    }

    /// <summary>
    /// Encrypt to DES
    /// </summary>
    /// <param name="key">Encryption key</param>
    /// <param name="src">String to be encrypted</param>
    public static byte[] Encrypt(byte[] key, byte[] IV, byte[] src)
    {
        return Encrypt(key, IV, Encoding.Default.GetString(src));
    }

    /// <summary>
    /// Encrypt to DES
    /// </summary>
    /// <param name="key">Encryption Key</param>
    /// <param name="IV">Initialization Vector</param>
    /// <param name="src">String to be encrypted</param>
    public static byte[] Encrypt(byte[] key, byte[] IV, string src)
    {
        // Null input returns null instead of throwing; an empty string still encrypts to one
        // padded 8-byte block.
        if (key == null || IV == null || src == null) return null;

        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, _des.CreateEncryptor(key, IV), CryptoStreamMode.Write);
        StreamWriter sw = new StreamWriter(cs);
        sw.Write(src);
        // Closing the writer also closes the crypto stream, which writes the final padded block;
        // ToArray must come after this, or the last block is missing.
        sw.Close();

        cs.Close();
        byte[] bBuffer = ms.ToArray();
        ms.Close();
        return bBuffer;
    }


    /// <summary>
    /// Decrypt DES data, MEMORY ONLY
    /// </summary>
    /// <param name="src">DES</param>
    /// <returns>Normal String</returns>
    public static string Decrypt(byte[] src)
    {
        return Decrypt(_des.Key, _IV, src);
    }

    /// <summary>
    /// Decrypt DES data, MEMORY ONLY
    /// </summary>
    /// <param name="key">DES key</param>
    /// <param name="src">DES</param>
    /// <returns>Normal String</returns>
    public static string Decrypt(string key, byte[] src)
    {
        return Decrypt(Encoding.Default.GetBytes(key), _IV, src);
    }

    /// <summary>
    /// Decrypt DES data, MEMORY ONLY
    /// </summary>
    /// <param name="key">DES key</param>
    /// <param name="src">DES</param>
    /// <returns>Normal String</returns>
    public static string Decrypt(byte[] key, byte[] src)
    {
        return Decrypt(key, _IV, src);
    }

    /// <summary>
    /// Decrypt DES data, MEMORY ONLY
    /// </summary>
    /// <param name="key">DES key</param>
    /// <param name="src">DES</param>
    /// <returns>Normal String</returns>
    public static string Decrypt(byte[] key, byte[] IV, byte[] src)
    {
        if (key == null || IV == null || src == null) return null;
        MemoryStream ms = new MemoryStream(src);
        // A wrong key or IV, or damaged data, usually makes the padding check fail while reading,
        // which throws instead of returning text.
        CryptoStream cs = new CryptoStream(ms, _des.CreateDecryptor(key, IV), CryptoStreamMode.Read);
        StreamReader reader = new StreamReader(cs);
        string decrypted_str = reader.ReadToEnd();
        reader.Close();
        cs.Close();
        ms.Close();
        return decrypted_str;
    }
}
