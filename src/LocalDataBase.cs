/*
 * Stores a subclass's public fields in one encrypted file per type and reads them back into the
 * same instance. A subclass passes itself as T, so its type name becomes the default file name and
 * the type that JSON is read into. Save turns the object into JSON, encrypts it with Rijndael in
 * ECB mode, Base64-encodes it and writes it through a temporary file. Load reverses these steps
 * and copies each field onto this. If no file exists, Load calls Save to create one.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

using JsonFx.Json;

[System.Serializable]
public class LocalDataBase<T> where T : LocalDataBase<T>
{
    public string name;

    public LocalDataBase()
    {
        name = typeof(T).Name;
    }

    /// <summary>
    /// Each closed generic type gets its own copy of this static field, so Init runs once for each
    /// T and creates the folder before any save or load.
    /// </summary>
    static string savePath = Init();

    static string Init()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            savePath = Path.Combine(Application.persistentDataPath, "GameRes");
        }
        else
        {
            // A data path such as /proj/Assets becomes /proj/SaveRes, a folder beside it; Replace
            // changes every occurrence of the text.
            savePath = Application.dataPath.Replace("/Assets", "/SaveRes");
        }
        if (!Directory.Exists(savePath))
        {
            Directory.CreateDirectory(savePath);
        }
        return savePath;
    }
    public virtual void Save()
    {
        string path = Path.Combine(savePath, name + ".json");
        FileInfo info = new FileInfo(path);
        // The new data is written to a temporary file first; the old file is replaced only after
        // that write succeeds.
        try
        {
            RijndaelManaged rm = new RijndaelManaged
            {
                Key = Encoding.UTF8.GetBytes("PLACEHOLDER_32_BYTE_SAVE_KEY_000"),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };
            ICryptoTransform cTransform = rm.CreateEncryptor();
            byte[] toEncryptArray = Encoding.UTF8.GetBytes(JsonUtility.ToJson(this));
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            byte[] file = Encoding.UTF8.GetBytes(Convert.ToBase64String(resultArray, 0, resultArray.Length));
            //创建文件 //写入文件           
            string tmpPath = path + ".tmp";
            Stream stream = File.Create(tmpPath);
            stream.Write(file, 0, file.Length);
            stream.Close();
            stream.Dispose();
            if (File.Exists(path))
            {
                info.Delete();
            }
            File.Move(tmpPath, path);
        }
        catch (Exception e)
        {
            // Errors are only logged, so the caller cannot tell whether the file was written.
            Debug.Log(e.Message);
        }
    }

    public virtual void Load()
    {
        string path = Path.Combine(savePath, name + ".json");
        FileInfo info = new FileInfo(path);
        if (info.Exists)
        {
            Stream stream = info.Open(FileMode.Open);
            stream.Position = 0;
            StreamReader sr = new StreamReader(stream);
            string json = sr.ReadToEnd();
            stream.Close();
            RijndaelManaged rm = new RijndaelManaged
            {
                Key = Encoding.UTF8.GetBytes("PLACEHOLDER_32_BYTE_SAVE_KEY_000"),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };
            ICryptoTransform cTransform = rm.CreateDecryptor();
            // Nothing here is caught, so malformed Base64 or data that will not decrypt throws to
            // the caller.
            byte[] toDecryptArray = Convert.FromBase64String(json);
            byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
            json = Encoding.UTF8.GetString(resultArray);
            stream.Dispose();
            if (string.IsNullOrEmpty(json.Trim()))
            {
                json = "{}";
            }
            // FromJson builds a new object, so each public field of T, name included, is copied
            // onto this to update the existing instance.
            T data = JsonUtility.FromJson<T>(json);
            var t = typeof(T);
            var fs = t.GetFields();

            for (int i = 0; i < fs.Length; i++)
            {
                fs[i].SetValue(this, fs[i].GetValue(data));
            }
        }
        else
        {
            // With no file yet, the current values are written so the next Load finds one.
            Save();
        }
    }
}
