using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Writes objects as XmlSerializer output, AES encrypted, so the saves can't be read or edited by
/// hand. Each encrypted block starts with its own random IV.
/// </summary>
public class EncryptedXmlSerializer
{
    #region Constants
    /// <summary>
    /// The key lives in the code: it keeps the saves from casual editing, no more.
    /// </summary>
    private static readonly byte[] key = SHA256.HashData(Encoding.UTF8.GetBytes("obrotra save key"));
    #endregion

    #region Public Methods
    public static void EncryptedSave<T>(string path, object value) where T : class
    {
        File.WriteAllBytes(path, Encrypt(ToXml(typeof(T), value)));
    }

    /// <summary>
    /// Null when the file is absent, or unreadable (damaged, or of another format), so the caller
    /// starts from its defaults.
    /// </summary>
    public static object EncryptedLoad<T>(string path) where T : class
    {
        if (!File.Exists(path))
        {
            return null;
        }
        try
        {
            return FromXml(typeof(T), Decrypt(File.ReadAllBytes(path)));
        }
        catch (Exception e) when (e is CryptographicException || e is InvalidOperationException)
        {
            Debug.LogError("EncryptedXmlSerializer : " + path + " can't be read, " + e.Message);
            return null;
        }
    }

    /// <summary>
    /// The type's name goes first, so ByteArrayToObject knows what to read back.
    /// </summary>
    public static byte[] ObjectToByteArray(object value)
    {
        return Encrypt(value.GetType().FullName + "\n" + ToXml(value.GetType(), value));
    }

    /// <summary>
    /// Null when the bytes are not the output of ObjectToByteArray.
    /// </summary>
    public static object ByteArrayToObject(byte[] bytes)
    {
        try
        {
            string text = Decrypt(bytes);
            int end = text.IndexOf('\n');
            Type type = end > 0 ? Type.GetType(text.Substring(0, end)) : null;
            return type == null ? null : FromXml(type, text.Substring(end + 1));
        }
        catch (Exception e) when (e is CryptographicException || e is InvalidOperationException || e is ArgumentException)
        {
            Debug.LogError("EncryptedXmlSerializer : bytes can't be read, " + e.Message);
            return null;
        }
    }
    #endregion

    #region Private Methods
    private static string ToXml(Type type, object value)
    {
        using (var writer = new StringWriter())
        {
            new XmlSerializer(type).Serialize(writer, value);
            return writer.ToString();
        }
    }

    private static object FromXml(Type type, string xml)
    {
        using (var reader = new StringReader(xml))
        {
            return new XmlSerializer(type).Deserialize(reader);
        }
    }

    private static byte[] Encrypt(string text)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = key;
            byte[] data = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
            byte[] result = new byte[aes.IV.Length + data.Length];
            aes.IV.CopyTo(result, 0);
            data.CopyTo(result, aes.IV.Length);
            return result;
        }
    }

    private static string Decrypt(byte[] bytes)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = key;
            int ivLength = aes.BlockSize / 8;
            if (bytes == null || bytes.Length <= ivLength)
            {
                throw new CryptographicException("too short");
            }
            byte[] iv = new byte[ivLength];
            Array.Copy(bytes, iv, ivLength);
            return Encoding.UTF8.GetString(aes.DecryptCbc(new ReadOnlySpan<byte>(bytes, ivLength, bytes.Length - ivLength), iv));
        }
    }
    #endregion
}
